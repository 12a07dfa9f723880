/// <summary>
/// Which tower-defence mine GuildTDMgr.GetChallengeMine returns: the one the player is
/// challenging, or the copy kept for the result screen once the fight has begun.
/// </summary>
public enum TDMapViewType
{
    SELF = 0,
    ChallengeReserve = 1,
}
