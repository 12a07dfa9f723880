/// <summary>
/// Minor ids of the honor and barrier arena fight replies (SysId._ID_23_WORLDARENA).
/// </summary>
public enum S1723_WORLDARENA
{
    _ID_11_BEGINFIGHT = 11,
    _ID_12_SAVEFIGHTREVIEW = 12,
    _ID_68_BEGINBARRIERARENAFIGHT = 68,
    _ID_69_COMMITBARRIERARENAFIGHT = 69
}
