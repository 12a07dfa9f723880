/// <summary>
/// What a tower-defence mine (RefTDMine) yields.
/// </summary>
public enum MineType
{
    MAGIC_STONE = 1,
    MAGIC_POWDER = 2,
    GOLD = 3,
}
