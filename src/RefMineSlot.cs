/// <summary>
/// A slot quality of a mine cave:
/// its icons and how many such slots a cave has; and the cave's own pickaxe item (RefUniformItem
/// id) and icon.
/// </summary>
public class RefMineSlot : RefData<RefMineSlot>
{
    public MineCaveType CaveType;
    public MineQuality Quality;
    public string icon;
    public string icon1;
    public int slotNum;
    public int CaveUniformID;
    public string CaveIcon;

    public static RefMineSlot GetRefMineSlot(MineCaveType caveType, MineQuality quality)
    {
        return Rows.Find(row => row.CaveType == caveType && row.Quality == quality);
    }

    public static int GetMineCaveUniformID(MineCaveType caveType)
    {
        RefMineSlot slot = Rows.Find(row => row.CaveType == caveType);
        return slot != null ? slot.CaveUniformID : 0;
    }

    public static string GetMineCaveIcon(MineCaveType caveType)
    {
        RefMineSlot slot = Rows.Find(row => row.CaveType == caveType);
        return slot != null ? slot.CaveIcon : string.Empty;
    }
}
