using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The damage part of a fight review.
    /// </summary>
    public class SimpleFightReview
    {
        public class data
        {
            public List<FightReviewItem.data> items = new List<FightReviewItem.data>();
        }
    }
}
