using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/9, the answer to make_C1709_ReadGloryArenaFightReview.
    /// </summary>
    public class S_ReadGloryArenaFightReview
    {
        public class data
        {
            public WorldServerResult result;
            public core.FightReviewInfo.data fightReview;
        }
    }
}
