namespace c2g
{
    /// <summary>
    /// Reply 6/16, the answer to make_C0610_SaveArenaFightReview.
    /// </summary>
    public class S_SaveArenaFightReview
    {
        public class data
        {
            public bool success;
            public int addScore;
            public int addGold;
            public int addExp;
            public int gcScore;
        }
    }
}
