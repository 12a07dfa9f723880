/// <summary>
/// One cell of a mine cave's 5x5 grid: its quality, state and dig progress.
/// </summary>
public class MineSlot
{
    public int slotId;
    public MineQuality quality;
    public MineSlotState state;
    public int digNum;
    public int maxNum;

    public void SetData(core.MineSlotInfo.data _data)
    {
        slotId = _data.slotId;
        quality = (MineQuality)_data.quality;
        state = (MineSlotState)_data.state;
        digNum = _data.digNum;
        maxNum = _data.maxNum;
    }
}
