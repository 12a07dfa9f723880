using System;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The ladder arena (11/x): the season, the player's ladder standing and his three ladder teams,
/// the cards the ladder lends, and the opponent met by a search (his three teams, guild building,
/// guardian and hallow skills) for the up to three rounds of a ladder fight.
/// </summary>
public class LadderArenaMgr : PluginSingleton<LadderArenaMgr>
{
    public class LadderSeason
    {
        //0: 赛季已结束
        public int state;
        public int season;
        public DateTime beginTime = DateTime.MinValue;
        public DateTime endTime = DateTime.MinValue;
    }

    private static readonly TeamType[] LadderTeamTypes = { TeamType.LadderArena1, TeamType.LadderArena2, TeamType.LadderArena3 };

    public LadderSeason ladderSeason = new LadderSeason();
    public LadderArenaInfo ladderInfo = new LadderArenaInfo();
    /// <summary>The player's three ladder teams: the card teams of the ladder's kinds (3/8).</summary>
    public List<CardTeamData> ladderTeamList
    {
        get { return new List<CardTeamData>(Array.ConvertAll(LadderTeamTypes, PluginSingleton<CardTeamMgr>.Instance.GetTeam)); }
    }
    public List<CardInfo> selectFreeCard = new List<CardInfo>();

    public List<CardTeamData> otherTeamList = new List<CardTeamData>();
    public RefGuildBuildingLevel otherPvpBuilding = null;
    public GuardianInfo otherGuardianInfo = null;
    public List<int> skillIds = new List<int>();
    public List<int> skillLevels = new List<int>();

    public List<DamageRecordInfo> damageRecordList = new List<DamageRecordInfo>();
    //玩家放弃了本场天梯战斗，结算界面只显示返回
    public bool giveUp = false;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 176, S0bb0_LadderArena_QueryInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11, 176, S0bb0_LadderArena_QueryInfo);
    }

    public void Send_QueryLadderArenaInfo() { Session.session.Send(make_C0bb0_LadderArena_QueryInfo.Make()); }

    /// <summary>
    /// The opponent of a new ladder fight: his teams are made of the cards sent (by sid), and the
    /// damage records of the previous fight are dropped. The equipment and camp lists are taken
    /// but not applied: no client code yet models an opponent card's equipment or camp bonus.
    /// </summary>
    public void RefreshOtherTeamDetail(List<core.LadderTeam.data> _teamList, List<core.Card.data> _cardList, List<core.Equip.data> _equipList,
        List<int> _campList, int _guildPVPLv, GuardianInfo.Data _guardianInfo, List<core.HallowSkill.data> _nodes, LadderArenaInfo _otherInfo)
    {
        Dictionary<long, CardInfo> cards = new Dictionary<long, CardInfo>();
        foreach (core.Card.data card in _cardList)
        {
            CardInfo info = new CardInfo();
            info.SetData(card);
            cards[info.sId] = info;
        }
        otherTeamList.Clear();
        for (int i = 0; i < _teamList.Count; i++)
        {
            CardTeamData team = new CardTeamData(LadderTeamTypes[i % LadderTeamTypes.Length]);
            CardTeamPlaces.Fill(team.recordBattle, _teamList[i].battle, cards);
            CardTeamPlaces.Fill(team.recordReserve, _teamList[i].reserve, cards);
            otherTeamList.Add(team);
        }
        otherPvpBuilding = RefGuildBuildingLevel.GetRef(_guildPVPLv);
        otherGuardianInfo = null;
        if (_guardianInfo != null)
        {
            otherGuardianInfo = new GuardianInfo();
            otherGuardianInfo.SetData(_guardianInfo, _otherInfo.teamLevel);
        }
        skillIds = new List<int>();
        skillLevels = new List<int>();
        foreach (core.HallowSkill.data skill in _nodes)
        {
            skillIds.Add(skill.skillId);
            skillLevels.Add(skill.level);
        }
        damageRecordList.Clear();
    }

    private void S0bb0_LadderArena_QueryInfo(NetworkPacket _msg)
    {
        c2g.S_LadderArena_QueryInfo.data data = _msg.GetPacketData<c2g.S_LadderArena_QueryInfo.data>();
        ladderSeason.state = data.seasonState;
        ladderSeason.season = data.season;
        ladderSeason.beginTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.seasonBeginTime);
        ladderSeason.endTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.seasonEndTime);
        ladderInfo = new LadderArenaInfo();
        ladderInfo.SetData(data.self);
        selectFreeCard.Clear();
        foreach (core.Card.data card in data.freeCards)
        {
            CardInfo info = new CardInfo();
            info.SetData(card);
            selectFreeCard.Add(info);
        }
    }
}
