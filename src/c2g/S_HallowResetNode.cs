using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/5: hallow nodes were reset.
    /// </summary>
    public class S_HallowResetNode
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
