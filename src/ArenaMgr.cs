using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// The player's own arena standing, and the grade scale that arena scores are shown on.
/// </summary>
public class ArenaMgr : Singleton<ArenaMgr>
{
    //段位名
    public static readonly string[] ArenaGradeLabel = { "Bronze", "Silver", "Gold", "Platinum", "Diamond", "Master", "Grandmaster", "Champion", "Hero", "Legend", "King" };
    //段位图标
    public static readonly string[] ArenaGradeIcon = { "ArenaGrade_0", "ArenaGrade_1", "ArenaGrade_2", "ArenaGrade_3", "ArenaGrade_4", "ArenaGrade_5", "ArenaGrade_6", "ArenaGrade_7", "ArenaGrade_8", "ArenaGrade_9", "ArenaGrade_10" };
    //前三名的名次图标; 0 is never shown
    public static readonly string[] ArenaRankIcon = { "ArenaRankBg", "ArenaRank_1", "ArenaRank_2", "ArenaRank_3" };
    //每个段位的起始积分
    private static readonly int[] gradeScore = { 0, 1200, 1500, 1800, 2100, 2400, 2700, 3000, 3300, 3600, 4000 };

    public ArenaInfo playerArenaInfo = new ArenaInfo();
    // The opponents the arena info reply offers.
    public List<ArenaOpponentInfo> opponents = new List<ArenaOpponentInfo>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(6, 1, S0601_RequirePlayerArenaInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(6, 1, S0601_RequirePlayerArenaInfo);
    }

    public void Send_RequirePlayerArenaInfo()
    {
        Session.session.Send(make_C0601_RequirePlayerArenaInfo.Make());
    }

    private void S0601_RequirePlayerArenaInfo(NetworkPacket _msg)
    {
        c2g.S_RequirePlayerArenaInfo.data data = _msg.GetPacketData<c2g.S_RequirePlayerArenaInfo.data>();
        PlayerInfo player = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
        playerArenaInfo.cid = player.id;
        playerArenaInfo.serverId = PluginSingleton<PlayerInforMgr>.Instance.selectServer;
        playerArenaInfo.name = player.name;
        playerArenaInfo.icon = player.iconId;
        playerArenaInfo.borderId = player.borderId;
        playerArenaInfo.teamLevel = player.teamLevel;
        playerArenaInfo.vipLevel = player.vipLevel.VIPLevel;
        playerArenaInfo.guildName = PluginSingleton<GuildMgr>.Instance.guildInfo.name;
        playerArenaInfo.score = data.score;
        playerArenaInfo.isSelf = true;
        opponents.Clear();
        foreach (core.PlayerRankInfo.data opponent in data.opponents)
        {
            ArenaOpponentInfo info = new ArenaOpponentInfo();
            info.SetData(opponent);
            opponents.Add(info);
        }
    }

    /// <summary>
    /// The grade a score falls in: the last grade whose start score it reaches.
    /// </summary>
    public static int GetArenaGrade(long _score)
    {
        int grade = 0;
        for (int i = 0; i < gradeScore.Length; ++i)
        {
            if (_score >= gradeScore[i])
            {
                grade = i;
            }
        }
        return grade;
    }

    /// <summary>
    /// The score that reaches the grade above; past the top grade a value above 100000 that the
    /// result window reads as "no next grade".
    /// </summary>
    public static int GetArenaUpgradeScore(int _grade)
    {
        return _grade + 1 < gradeScore.Length ? gradeScore[_grade + 1] : int.MaxValue;
    }
}
