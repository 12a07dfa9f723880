using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 21/7: a championship fight begins.
    /// </summary>
    public class S_JinBiaoSaiBeginFight
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
