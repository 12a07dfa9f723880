using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/91: one guild war finals fight record.
    /// </summary>
    public class S_GuildFinals_PointFightDetail
    {
        public class data
        {
            public GeneralErrorResult result;
            public core.FightReviewInfo.data fightReview;
        }
    }
}
