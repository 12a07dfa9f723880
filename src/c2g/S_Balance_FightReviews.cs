using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/9, the answer to make_C2109_Balance_FightReviews.
    /// </summary>
    public class S_Balance_FightReviews
    {
        public class data
        {
            public List<core.FightReviewInfo.summary> reviews = new List<core.FightReviewInfo.summary>();
        }
    }
}
