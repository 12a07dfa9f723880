/// <summary>
/// The side the player fought on in a balance arena record (its fightType): Rush, he attacked.
/// </summary>
public enum BalanceArenaFightReviewType
{
    BalanceArenaFightReview_Rush = 1,
}
