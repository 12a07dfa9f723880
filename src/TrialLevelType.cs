/// <summary>
/// The two trials: experience and gold.
/// </summary>
public enum TrialLevelType
{
    Trial_Exp = 1,
    Trial_Gold = 2,
}
