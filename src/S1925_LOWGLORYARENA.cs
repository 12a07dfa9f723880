/// <summary>
/// Minor ids of the lower honor arena fight replies (SysId._ID_25_LOWGLORYARENA).
/// </summary>
public enum S1925_LOWGLORYARENA
{
    _ID_34_BEGINFIGHT = 34,
    _ID_35_SAVEFIGHTREVIEW = 35
}
