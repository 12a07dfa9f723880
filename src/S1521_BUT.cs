/// <summary>
/// Minor ids of the championship fight replies (SysId._ID_21_BUT).
/// </summary>
public enum S1521_BUT
{
    _ID_7_BEGINFIGHT = 7,
    _ID_8_COMMITFIGHT = 8
}
