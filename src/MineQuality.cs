/// <summary>
/// The quality of a mine slot (RefMineSlot.Quality names a member).
/// </summary>
public enum MineQuality
{
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Orange = 5,
}
