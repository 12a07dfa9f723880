/// <summary>
/// Gold earned while a friend hired the player's leader card: one row of the hire rewards.
/// </summary>
public class HireRewardInfo
{
    public int id;
    public string friendName = string.Empty;
    public int rewardNum;
}
