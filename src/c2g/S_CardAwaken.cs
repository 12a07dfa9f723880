using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/22: a card was awakened.
    /// </summary>
    public class S_CardAwaken
    {
        public class data
        {
            public CardAwakenResult result;
            public long sId;
        }
    }
}
