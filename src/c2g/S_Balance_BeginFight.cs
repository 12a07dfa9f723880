using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 33/6, the answer to make_C2106_Balance_BeginFight.
    /// </summary>
    public class S_Balance_BeginFight
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
