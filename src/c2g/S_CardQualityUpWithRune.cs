using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 8/100: a card's quality was raised with runes.
    /// </summary>
    public class S_CardQualityUpWithRune
    {
        public class data
        {
            public QualityUpResult result;
            public long sId;
        }
    }
}
