/// <summary>
/// Minor ids of the honor arena replies (major EGameType.Activity); each is the minor of its make_C17xx request.
/// </summary>
public enum EActivityMsg
{
    GetGloryArenaRankList = 2,
    GloryArenaLike = 4,
    GloryArenaInvest = 5,
    ReadGloryArenaFightReview = 9
}
