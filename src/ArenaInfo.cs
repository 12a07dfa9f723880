using System;
using System.Collections.Generic;

/// <summary>
/// One player as an arena shows him: identity, looks and strength. The opponent, record and
/// fight views derive from it.
/// </summary>
public class ArenaInfo
{
    public long cid = 0;
    public int serverId = 0;
    public string name = string.Empty;
    public int icon = 0;
    public int borderId = 0;
    public int fightPower = 0;
    public int teamLevel = 0;
    public int vipLevel = 0;
    public string guildName = string.Empty;
    public long score = 0;
    public bool isSelf = false;

    /// <summary>
    /// A friend row of the mine's help list.
    /// </summary>
    public void SetData(core.Mine.mineFriend _info)
    {
        SetPlayer(_info.cid, _info.serverId, _info.name, _info.icon, _info.borderId, _info.fightPower, _info.teamLevel, _info.vipLevel, _info.guildName);
    }

    /// <summary>
    /// The player fields every arena-like reply carries, in one place for the derived views.
    /// </summary>
    public void SetPlayer(long _cid, int _serverId, string _name, int _icon, int _borderId, int _fightPower, int _teamLevel, int _vipLevel, string _guildName)
    {
        cid = _cid;
        serverId = _serverId;
        name = _name;
        icon = _icon;
        borderId = _borderId;
        fightPower = _fightPower;
        teamLevel = _teamLevel;
        vipLevel = _vipLevel;
        guildName = _guildName;
    }
}
