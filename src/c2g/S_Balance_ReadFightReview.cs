namespace c2g
{
    /// <summary>
    /// Reply 33/13: one balance arena fight record.
    /// </summary>
    public class S_Balance_ReadFightReview
    {
        public class data
        {
            public core.FightReviewInfo.data fightReview;
        }
    }
}
