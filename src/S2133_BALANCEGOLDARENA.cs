/// <summary>
/// Minor ids of the balance arena fight replies (SysId._ID_33_BALANCEGOLDARENA).
/// </summary>
public enum S2133_BALANCEGOLDARENA
{
    _ID_6_BEGINFIGHT = 6,
    _ID_7_COMMITFIGHT = 7,
    _ID_23_DRAWCARDINFO = 23
}
