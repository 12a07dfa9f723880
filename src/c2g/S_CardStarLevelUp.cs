using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/18: a card's star level was raised.
    /// </summary>
    public class S_CardStarLevelUp
    {
        public class data
        {
            public StarLevelUpResult result;
            public long sId;
        }
    }
}
