/// <summary>
/// Minor ids of the guild war fight replies (SysId._ID_10_GUILDWAR).
/// </summary>
public enum S0a3a_GUILDWAR
{
    _ID_50_BEGINPLUNDERFIGHT = 50,
    _ID_62_COMMITFIGHTRECORD = 62,
    _ID_85_BEGINFIGHT = 85,
    _ID_86_COMMITFIGHT = 86
}
