/// <summary>
/// Minor ids of the arena replies (SysId._ID_6_ARENA).
/// </summary>
public enum S0610_ARENA
{
    _ID_16_SAVEARENAFIGHTREVIEW = 16,
    _ID_48_BEGINARENAFIGHT = 48,
    _ID_114_BEGINTJARENAFIGHT = 114,
    _ID_115_COMMITTJARENAFIGHTRESULT = 115
}
