/// <summary>
/// A gem the player owns: its config id and level, and the card it is set in (0: none).
/// </summary>
public class GemInfo
{
    public long gemSid;
    public int gemId;
    public int level;
    public long cardSid;

    public GemInfo(core.Gem.data _data)
    {
        gemSid = _data.gemSid;
        gemId = _data.gemId;
        level = _data.level;
        cardSid = _data.cardSid;
    }
}
