using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/34: cards were drawn.
    /// </summary>
    public class S_DrawRandomCards
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
