using System.Collections.Generic;

/// <summary>
/// One fight's damage statistics for ArenaDamageStatisticsWindow: both sides' names, server
/// names, team power and each card's damage, and whether the attacker won.
/// </summary>
public class DamageRecordInfo
{
    public string attackName;
    public string defendName;
    public string attackServerName;
    public string defendServerName;
    public int attackPower;
    public int defendPower;
    public Dictionary<int, DamageInfo> attackDamageList;
    public Dictionary<int, DamageInfo> defendDamageList;
    public bool isWin;

    public DamageRecordInfo(string _attackName, string _defendName, string _attackServerName, string _defendServerName, int _attackPower, int _defendPower,
        Dictionary<int, DamageInfo> _attackDamageList, Dictionary<int, DamageInfo> _defendDamageList, bool _isWin)
    {
        attackName = _attackName;
        defendName = _defendName;
        attackServerName = _attackServerName;
        defendServerName = _defendServerName;
        attackPower = _attackPower;
        defendPower = _defendPower;
        attackDamageList = _attackDamageList;
        defendDamageList = _defendDamageList;
        isWin = _isWin;
    }
}
