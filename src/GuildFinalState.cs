/// <summary>
/// The stage of the guild war finals: waiting for and playing the semifinals, then the final.
/// </summary>
public enum GuildFinalState
{
    WaitFourMatch = 0,
    FourMatch = 1,
    WaitFinalMatch = 2,
    FinalMatch = 3,
    End = 4,
}
