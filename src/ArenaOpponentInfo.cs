/*
 * Holds one ranked arena player's rank, win/loss/draw record and today's fight state. SetData
 * fills it from a rank-list row, and Sort orders a list of them by rank.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A ranked arena player: a rank-list row, a challenge target or a guild-final fighter.
/// </summary>
public class ArenaOpponentInfo : ArenaInfo
{
    public int ranking = 0;
    public int winTime = 0;
    public int loseTime = 0;
    public int drawTime = 0;
    public bool isFightToday = false;
    //今天对他的最后一场战斗结果
    public int lastFightResult = 0;
    //是否是自己投票的玩家
    public bool isSelfVote = false;

    public void SetData(core.PlayerRankInfo.data _info)
    {
        // A null row returns at once and leaves every field as it was.
        if (_info == null)
        {
            return;
        }
        SetPlayer(_info.cid, _info.serverId, _info.name, _info.icon, _info.borderId, _info.fightPower, _info.teamLevel, _info.vipLevel, _info.guildName);
        score = _info.score;
        ranking = _info.rank;
        winTime = _info.winTimes;
        loseTime = _info.lossTimes;
        drawTime = _info.drawTimes;
        isFightToday = _info.isFightToday;
        lastFightResult = _info.lastFightResult;
        // Runs after SetPlayer has stored cid and serverId. The player counts as self only when
        // both the id and the selected server match.
        isSelf = cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id && serverId == PluginSingleton<PlayerInforMgr>.Instance.selectServer;
    }

    public void SetSelfVote(bool _isSelfVote)
    {
        isSelfVote = _isSelfVote;
    }

    /// <summary>
    /// Best ranking first.
    /// </summary>
    public static int Sort(ArenaOpponentInfo _a, ArenaOpponentInfo _b)
    {
        // Sorts by ascending ranking, so ranks 3, 1, 2 come out as 1, 2, 3.
        return _a.ranking.CompareTo(_b.ranking);
    }
}
