using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Guild tower defence (18/x): the mines the player holds, which mines he may sweep and how often
/// he searched today, his three defence teams, the mine he is challenging and the mines he was
/// asked to help with.
/// </summary>
public class GuildTDMgr : PluginSingleton<GuildTDMgr>
{
    public List<TDMineInfo> tdMineInfos = new List<TDMineInfo>();
    public CardTeamData[] teamDatas_Temp = new CardTeamData[3];
    public int lastRefMineId = 0;
    //已通关、可扫荡的矿（RefTDMine id）
    private List<int> sweepMineIds = new List<int>();
    //今日已搜索（扫荡）次数，决定下次搜索的价格
    private int searchTimes = 0;
    private Dictionary<TDMapViewType, TDMineInfo> challengeMines = new Dictionary<TDMapViewType, TDMineInfo>();
    //被邀请协助的矿
    private Dictionary<int, TDMineInfo> helpMines = new Dictionary<int, TDMineInfo>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(18, 16, S1210_GuildTDInfo, true);
        handler.RegisterHandler(18, 25, S1219_GuildTD_Help_AskMineInfo, true);
        handler.RegisterHandler(18, 29, S121d_GuildTD_GarrisonCards, true);
        handler.RegisterHandler(18, 33, S1221_GuildTD_BeginFight, true);
        handler.RegisterHandler(18, 40, S1228_GuildTD_SweepMine, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(18, 16, S1210_GuildTDInfo);
        handler.UnregisterHandler(18, 25, S1219_GuildTD_Help_AskMineInfo);
        handler.UnregisterHandler(18, 29, S121d_GuildTD_GarrisonCards);
        handler.UnregisterHandler(18, 33, S1221_GuildTD_BeginFight);
        handler.UnregisterHandler(18, 40, S1228_GuildTD_SweepMine);
    }

    /// <summary>
    /// Forgets the mines of the player who logged out.
    /// </summary>
    public void ClearPlayerCache()
    {
        tdMineInfos.Clear();
        teamDatas_Temp = new CardTeamData[3];
        sweepMineIds.Clear();
        searchTimes = 0;
        challengeMines.Clear();
        helpMines.Clear();
        lastRefMineId = 0;
    }

    public void Send_C1210_GuildTDInfo() { Session.session.Send(make_C1210_GuildTDInfo.Make()); }
    public void Send_C1212_GuildTD_BuyFightTimes(int _times) { Session.session.Send(make_C1212_GuildTD_BuyFightTimes.Make(_times)); }
    public void Send_C1219_GuildTD_Help_AskMineInfo(int _mineId, int _serverId) { Session.session.Send(make_C1219_GuildTD_Help_AskMineInfo.Make(_mineId, _serverId)); }
    public void Send_C121d_GuildTD_GarrisonCards() { Session.session.Send(make_C121d_GuildTD_GarrisonCards.Make()); }
    public void Send_C1228_GuildTD_SweepMine(int _refMineId) { Session.session.Send(make_C1228_GuildTD_SweepMine.Make(_refMineId)); }
    public void Send_C1229_GuildTD_MineInfo(List<int> _refMineIds) { Session.session.Send(make_C1229_GuildTD_MineInfo.Make(_refMineIds)); }

    /// <summary>
    /// The mine challenged (SELF) or the one kept for the result screen (ChallengeReserve); an
    /// empty mine when there is none.
    /// </summary>
    public TDMineInfo GetChallengeMine(TDMapViewType _type)
    {
        TDMineInfo info;
        if (!challengeMines.TryGetValue(_type, out info))
        {
            info = new TDMineInfo();
            challengeMines[_type] = info;
        }
        return info;
    }

    /// <summary>
    /// The mine the player was already asked to help with, or null.
    /// </summary>
    public TDMineInfo GetMineInfo(int _mineId)
    {
        TDMineInfo info;
        helpMines.TryGetValue(_mineId, out info);
        return info;
    }

    public bool CheckTDMineCanSweep(int _refMineId)
    {
        return sweepMineIds.Contains(_refMineId);
    }

    /// <summary>
    /// The gold a search (sweep) costs: the price for the next search of the day.
    /// </summary>
    public int CalculateSearchCostPrice()
    {
        RefCrystalPrice price = RefCrystalPrice.GetRefCrystalPrice(searchTimes);
        return price != null ? price.SearchTDMinePrice : 0;
    }

    private void S1210_GuildTDInfo(NetworkPacket _msg)
    {
        c2g.S_GuildTDInfo.data data = _msg.GetPacketData<c2g.S_GuildTDInfo.data>();
        tdMineInfos.Clear();
        foreach (core.TDMine.data mine in data.mines)
        {
            TDMineInfo info = new TDMineInfo();
            info.SetData(mine);
            tdMineInfos.Add(info);
        }
        sweepMineIds = data.sweepMineIds;
        searchTimes = data.searchTimes;
    }

    private void S121d_GuildTD_GarrisonCards(NetworkPacket _msg)
    {
        c2g.S_GuildTD_GarrisonCards.data data = _msg.GetPacketData<c2g.S_GuildTD_GarrisonCards.data>();
        TDMineInfo own = new TDMineInfo();
        own.SetData(data.garrison);
        for (int i = 0; i < teamDatas_Temp.Length && i < own.tdDefenceTeams.Length; i++)
        {
            teamDatas_Temp[i] = own.tdDefenceTeams[i].team;
        }
    }

    /// <summary>
    /// The mine a guild member asked for help with becomes the one to challenge, on the steal screen.
    /// </summary>
    private void S1219_GuildTD_Help_AskMineInfo(NetworkPacket _msg)
    {
        c2g.S_GuildTD_Help_AskMineInfo.data data = _msg.GetPacketData<c2g.S_GuildTD_Help_AskMineInfo.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            GameMessage.ShowMessage(data.result.ToString());
            return;
        }
        TDMineInfo info = new TDMineInfo();
        info.SetData(data.mine);
        helpMines[info.mineId] = info;
        challengeMines[TDMapViewType.SELF] = info;
        BaseWindowWrapper<TDStealWindow>.instance.OpenStealWindow();
    }

    /// <summary>
    /// Once the fight begins the challenged mine is kept for the result screen, as a successful
    /// attack clears the challenged one.
    /// </summary>
    private void S1221_GuildTD_BeginFight(NetworkPacket _msg)
    {
        c2g.S_GuildTD_BeginFight.data data = _msg.GetPacketData<c2g.S_GuildTD_BeginFight.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        TDMineInfo challenged = GetChallengeMine(TDMapViewType.SELF);
        TDMineInfo reserve = new TDMineInfo();
        reserve.mineId = challenged.mineId;
        reserve.ownerInfo = challenged.ownerInfo;
        reserve.tdDefenceTeams = challenged.tdDefenceTeams;
        reserve.useCards = challenged.useCards;
        challengeMines[TDMapViewType.ChallengeReserve] = reserve;
    }

    private void S1228_GuildTD_SweepMine(NetworkPacket _msg)
    {
        c2g.S_GuildTD_SweepMine.data data = _msg.GetPacketData<c2g.S_GuildTD_SweepMine.data>();
        if (data.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
            searchTimes++;
    }
}
