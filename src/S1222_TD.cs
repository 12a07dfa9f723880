/// <summary>
/// Minor ids of the guild tower defence fight replies (SysId._ID_18_TD).
/// </summary>
public enum S1222_TD
{
    _ID_33_BEGINFIGHT = 33,
    _ID_34_COMMITFIGHTRECORD = 34
}
