using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 33/24: the reward card choice was given up.
    /// </summary>
    public class S_Balance_GiveUpChoose
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
