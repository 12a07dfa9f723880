using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/55: a break skill was learnt (its break struct is left out: no caller names the type).
    /// </summary>
    public class S_CardBreak
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
