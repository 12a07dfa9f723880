using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/19: the cave was reset.
    /// </summary>
    public class S_MineCave_ResetCave
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
