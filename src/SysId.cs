/// <summary>
/// Major ids of the fight systems; each name carries its number.
/// </summary>
public enum SysId
{
    _ID_6_ARENA = 6,
    _ID_10_GUILDWAR = 10,
    _ID_11_LADDER_ARENA = 11,
    _ID_18_TD = 18,
    _ID_21_BUT = 21,
    _ID_23_WORLDARENA = 23,
    _ID_25_LOWGLORYARENA = 25,
    _ID_33_BALANCEGOLDARENA = 33
}
