namespace c2g
{
    /// <summary>
    /// Reply 3/12: a card's level changed.
    /// </summary>
    public class S_CardLevelChange
    {
        public class data
        {
            public long sId;
            public int level;
            public int exp;
        }
    }
}
