using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// Other players' teams and fight info, asked for once and kept by server, player and team kind.
/// A caller that finds nothing sends Send_QueryOtherPlayerInfo and adds a one-shot callback to
/// GetPlayerInfoCall, which runs when the reply is stored.
/// </summary>
public class OtherPlayerMgr : Singleton<OtherPlayerMgr>
{
    public List<EventDelegate> GetPlayerInfoCall = new List<EventDelegate>();

    private Dictionary<string, CardTeamData> teamDic = new Dictionary<string, CardTeamData>();
    private Dictionary<string, ArenaFightInfo> infoDic = new Dictionary<string, ArenaFightInfo>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 48, S0230_QueryOtherPlayerInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 48, S0230_QueryOtherPlayerInfo);
        teamDic.Clear();
        infoDic.Clear();
        GetPlayerInfoCall.Clear();
    }

    public void Send_QueryOtherPlayerInfo(int _serverId, long _cid, TeamType _type)
    {
        Session.session.Send(make_C0230_QueryOtherPlayerInfo.Make(_serverId, _cid, (int)_type));
    }

    private void S0230_QueryOtherPlayerInfo(NetworkPacket _msg)
    {
        c2g.S_QueryOtherPlayerInfo.data data = _msg.GetPacketData<c2g.S_QueryOtherPlayerInfo.data>();
        if (data.result != core.ProtoEnum.WorldServerResult.SUCCESS)
        {
            GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.Text);
            return;
        }
        TeamType type = (TeamType)data.teamType;
        teamDic[Key(data.serverId, data.cid, type)] = ToTeamData(data.teamInfo);
        infoDic[Key(data.serverId, data.cid)] = ToFightInfo(data.teamInfo);
        // The callbacks waiting (each added one-shot) run once; one that asks again, its player's
        // team not being this one, waits for the next reply instead of being dropped with itself.
        List<EventDelegate> calls = new List<EventDelegate>(GetPlayerInfoCall);
        GetPlayerInfoCall.Clear();
        EventDelegate.Execute(calls);
    }

    /// <summary>
    /// The stored team, or null when it was never asked for. With _remove the entry is used up,
    /// so the next fight against the player asks for his current team again.
    /// </summary>
    public CardTeamData GetCardTeamData(int _serverId, long _cid, TeamType _type, bool _remove = false)
    {
        string key = Key(_serverId, _cid, _type);
        CardTeamData team;
        if (!teamDic.TryGetValue(key, out team))
        {
            return null;
        }
        if (_remove)
        {
            teamDic.Remove(key);
        }
        return team;
    }

    public ArenaFightInfo GetArenaInfo(int _serverId, long _cid)
    {
        ArenaFightInfo info;
        return infoDic.TryGetValue(Key(_serverId, _cid), out info) ? info : null;
    }

    public static ArenaFightInfo ToFightInfo(core.OtherPlayerTeam.data _info)
    {
        ArenaFightInfo info = new ArenaFightInfo();
        info.SetPlayer(_info.cid, _info.serverId, _info.name, _info.icon, _info.borderId, _info.fightPower, _info.teamLevel, _info.vipLevel, _info.guildName);
        info.score = _info.score;
        info.pvpBuilding = _info.pvpBuildingId == 0 ? null : RefGuildBuildingLevel.GetRef(_info.pvpBuildingId);
        if (_info.guardian != null)
        {
            info.guardianInfo = new GuardianInfo();
            info.guardianInfo.SetData(_info.guardian, _info.teamLevel);
        }
        info.skillIds = new List<int>(_info.hallowSkillIds);
        info.skillLevels = new List<int>(_info.hallowSkillLevels);
        return info;
    }

    public static CardTeamData ToTeamData(core.OtherPlayerTeam.data _info)
    {
        return new CardTeamData((TeamType)_info.teamType, _info.cards);
    }

    private static string Key(int _serverId, long _cid)
    {
        return _serverId + ":" + _cid;
    }

    private static string Key(int _serverId, long _cid, TeamType _type)
    {
        return _serverId + ":" + _cid + ":" + (int)_type;
    }
}
