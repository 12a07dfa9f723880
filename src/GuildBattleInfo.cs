using System.Collections.Generic;

/// <summary>
/// One guild's side of a finals battlefield: its players' scores and the kill counts whose levels
/// give the guild its buffs (PvP kills, multi and single trial boss kills).
/// </summary>
public class GuildBattleInfo
{
    public long guildId;
    public int pvpCount;
    public int multiTrialCount;
    public int singleTrialCount;
    private List<ArenaOpponentInfo> members = new List<ArenaOpponentInfo>();

    public void SetData(core.GuildBattle.data _data)
    {
        guildId = _data.guildId;
        pvpCount = _data.pvpCount;
        multiTrialCount = _data.multiTrialCount;
        singleTrialCount = _data.singleTrialCount;
        members.Clear();
        foreach (core.PlayerRankInfo.data player in _data.members)
        {
            ArenaOpponentInfo info = new ArenaOpponentInfo();
            info.SetData(player);
            members.Add(info);
        }
    }

    /// <summary>
    /// The guild's players, best ranking first (GuildBattlefield sets the rankings).
    /// </summary>
    public List<ArenaOpponentInfo> GetAllRank()
    {
        List<ArenaOpponentInfo> list = new List<ArenaOpponentInfo>(members);
        list.Sort(ArenaOpponentInfo.Sort);
        return list;
    }

    public int GetPVPCountLevel() { return GetCountLevel(pvpCount, "GuildFinalPVPCountStep"); }
    public int GetPVPNextCount() { return GetNextCount(pvpCount, "GuildFinalPVPCountStep"); }
    public int GetMultiCountLevel() { return GetCountLevel(multiTrialCount, "GuildFinalMultiCountStep"); }
    public int GetMultiNextCount() { return GetNextCount(multiTrialCount, "GuildFinalMultiCountStep"); }
    public int GetSingleCountLevel() { return GetCountLevel(singleTrialCount, "GuildFinalSingleCountStep"); }
    public int GetSingleNextCount() { return GetNextCount(singleTrialCount, "GuildFinalSingleCountStep"); }

    /// <summary>
    /// A buff level is gained every step kills (the step is a RefGeneral value): with step 10,
    /// 25 kills give level 2 and the next level comes at 30.
    /// </summary>
    private static int GetCountLevel(int _count, string _stepKey)
    {
        int step = RefGeneral.GetIntValue(_stepKey, 10);
        return step > 0 ? _count / step : 0;
    }

    private static int GetNextCount(int _count, string _stepKey)
    {
        return (GetCountLevel(_count, _stepKey) + 1) * RefGeneral.GetIntValue(_stepKey, 10);
    }
}
