using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 23/8, the answer to make_C1708_QueryGloryArenaFightReviewList.
    /// </summary>
    public class S_QueryGloryArenaFightReviewList
    {
        public class data
        {
            public List<core.FightReviewInfo.summary> reviews = new List<core.FightReviewInfo.summary>();
        }
    }
}
