/// <summary>
/// One grid of a prize wheel: its number and its reward.
/// </summary>
public class DrawItemInfo
{
    public int grid;
    public RewardStruct reward;

    public DrawItemInfo(core.DrawGrid.data _data)
    {
        grid = _data.grid;
        reward = new RewardStruct((PrizeType)_data.prize.prizeType, _data.prize.prizeID, _data.prize.amount);
    }
}
