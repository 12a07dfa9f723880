/*
 * Caches the player's teams, one CardTeamData per TeamType, and the cheer places the player has
 * opened. GetTeam creates a team empty the first time it is asked for. Every named property and
 * reply handler goes through GetTeam, so a reply for a kind not yet requested still finds a team
 * to fill or confirm. The 14/x replies keep the shared static unlockCheer list. Clear unregisters
 * the handlers and drops both caches, after which GetTeam starts again with empty teams.
 */
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The player's teams by kind and the cheer places bought. A team reply (3/8) fills the team of
/// its kind; the save reply (3/9) lets the saved team run its callback; the cheer replies (14/0
/// list, 14/1 bought) fill unlockCheer.
/// </summary>
public class CardTeamMgr : PluginSingleton<CardTeamMgr>
{
    /// <summary>
    /// The cheer places (0 upward) the player has opened.
    /// </summary>
    public static List<int> unlockCheer = new List<int>();

    /// <summary>
    /// Filled only through GetTeam, so it holds every kind that has been read, requested or
    /// answered since the last Clear.
    /// </summary>
    private readonly Dictionary<TeamType, CardTeamData> teams = new Dictionary<TeamType, CardTeamData>();

    /// <summary>
    /// Every property goes through GetTeam, so merely reading one adds an empty team of that kind.
    /// </summary>
    public CardTeamData normalTeam
    {
        get { return GetTeam(TeamType.Normal); }
    }

    public CardTeamData arenaTeam
    {
        get { return GetTeam(TeamType.Arena); }
    }

    public CardTeamData endlessTeam
    {
        get { return GetTeam(TeamType.EndlessTeam); }
    }

    public CardTeamData guildTeam
    {
        get { return GetTeam(TeamType.GuildTeam); }
    }

    public CardTeamData honorAttackTeam
    {
        get { return GetTeam(TeamType.HonorAttackTeam); }
    }

    public CardTeamData honorDefenseTeam
    {
        get { return GetTeam(TeamType.HONOR_DEFENSE); }
    }

    public CardTeamData barrierArenaTeam
    {
        get { return GetTeam(TeamType.ChouseBarrier); }
    }

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 8, S0308_GetCardTeam, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 9, S0309_SaveCardTeam, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 0, S0e00_CheerInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 1, S0e01_BuyCheerNo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 8, S0308_GetCardTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 9, S0309_SaveCardTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 0, S0e00_CheerInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 1, S0e01_BuyCheerNo);
        teams.Clear();
        unlockCheer.Clear();
    }

    /// <summary>
    /// The team of a kind (empty until its reply comes).
    /// </summary>
    public CardTeamData GetTeam(TeamType _type)
    {
        CardTeamData team;
        if (!teams.TryGetValue(_type, out team))
        {
            team = new CardTeamData(_type);
            teams[_type] = team;
        }
        return team;
    }

    /// <summary>
    /// Checks only the teams created so far; a kind that was never read or answered is not
    /// searched.
    /// </summary>
    public bool IsInAnyTeam(long _sid)
    {
        foreach (CardTeamData team in teams.Values)
        {
            if (team.IsExistTeamBySid(_sid))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Where a card stands in the normal team: 2 in battle, 1 in reserve, 0 outside.
    /// </summary>
    public static int GetCardIndex(long _sid)
    {
        CardTeamData team = PluginSingleton<CardTeamMgr>.Instance.normalTeam;
        // Battle is checked before reserve, so a sid found in both gives 2.
        if (team.GetBattle().Contains(_sid))
        {
            return 2;
        }
        return team.GetReserve().Contains(_sid) ? 1 : 0;
    }

    public void Send_GetCardTeam(TeamType _type)
    {
        Session.session.Send(make_C0308_GetCardTeam.Make(_type));
    }

    public void Send_BuyCheerNo(int _cheerNo)
    {
        Session.session.Send(make_C0e01_BuyCheerNo.Make(_cheerNo));
    }

    private void S0308_GetCardTeam(NetworkPacket _msg)
    {
        S_GetCardTeam.data data = _msg.GetPacketData<S_GetCardTeam.data>();
        // The team kind comes from the packet, so one handler serves replies for every kind.
        GetTeam(data.type).SetData(data);
    }

    private void S0309_SaveCardTeam(NetworkPacket _msg)
    {
        S_SaveCardTeam.data data = _msg.GetPacketData<S_SaveCardTeam.data>();
        // A failed save shows SaveTeamFailed and still calls OnSaved with false, so the team hears
        // either outcome.
        if (!data.success)
        {
            GameMessage.ShowMessage("SaveTeamFailed");
        }
        GetTeam(data.type).OnSaved(data.success);
    }

    private void S0e00_CheerInfo(NetworkPacket _msg)
    {
        S_CheerInfo.data data = _msg.GetPacketData<S_CheerInfo.data>();
        // Cleared and refilled, so the reply is taken as the full list of opened places.
        unlockCheer.Clear();
        unlockCheer.AddRange(data.unlockCheer);
    }

    private void S0e01_BuyCheerNo(NetworkPacket _msg)
    {
        S_BuyCheerNo.data data = _msg.GetPacketData<S_BuyCheerNo.data>();
        // Added only on success and only once, so repeated buy replies for the same place leave a
        // single entry.
        if (data.success && !unlockCheer.Contains(data.cheerNo))
        {
            unlockCheer.Add(data.cheerNo);
        }
    }
}
