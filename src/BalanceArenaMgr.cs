/*
 * Keeps the client's copy of balance-arena state and sends its requests. Init registers one reply
 * handler per 33/x id, and each handler parses its packet and replaces or updates a field here.
 * The pushes 33/0x13 and 33/0x14 only raise a flag, and 0x13 also asks for a fresh list. Team card
 * lists arrive as balance ids and are turned into CardInfo through a hero list built lazily from
 * RefBalanceCard. A team save is paired with its reply through savingTeam. S2119 turns the
 * server's relative times into absolute server times, which BalanceStatue then tests against.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// The balance arena (33/x): own info and teams, the three offered opponents, revenge targets,
/// records, ranks, the hero pool and the arena's open state. The replies are stored here; the
/// balance windows register for the same ids and redraw from this state when they arrive (this
/// manager registers in Init at start-up, so it handles each reply first).
/// </summary>
public class BalanceArenaMgr : PluginSingleton<BalanceArenaMgr>
{
    /// <summary>
    /// Whether the arena is open, in which model, and when the settlements are.
    /// </summary>
    public class BalanceStatue
    {
        /// <summary>
        /// These fields keep their defaults, and the times stay MinValue, until the first
        /// function-status reply. The times become absolute server times computed when that reply
        /// arrives.
        /// </summary>
        public BalanceStatus functionStatus = BalanceStatus.Close;
        public BalanceModel model = BalanceModel.Normal;
        public DateTime openTime = DateTime.MinValue;
        public DateTime closeTime = DateTime.MinValue;
        //每日/每周结算开始时间(服务器时间)
        public DateTime dayAccountTime = DateTime.MinValue;
        public DateTime weekAccountTime = DateTime.MinValue;
        //结算持续秒数
        public int accountSeconds = 0;

        public bool IsInDayAccount()
        {
            return InAccount(dayAccountTime);
        }

        public bool IsInWeekAccount()
        {
            return InAccount(weekAccountTime);
        }

        /// <summary>
        /// The window is half-open: [begin, begin + accountSeconds). With begin 12:00:00 and 300
        /// seconds, 12:04:59 is inside and 12:05:00 is not. With accountSeconds 0, no moment is
        /// inside.
        /// </summary>
        private bool InAccount(DateTime _begin)
        {
            DateTime now = PluginSingleton<VersionMgr>.Instance.serverNow;
            return now >= _begin && now < _begin.AddSeconds(accountSeconds);
        }
    }

    public BalanceStatue statue = new BalanceStatue();
    public BalanceArenaInfo myInfo = new BalanceArenaInfo();
    //当前挑战的对手
    public BalanceArenaInfo enemyInfo = new BalanceArenaInfo();
    //推荐的三个对手, by cid
    public Dictionary<long, BalanceArenaInfo> otherThreeTeamInfoList = new Dictionary<long, BalanceArenaInfo>();
    /// <summary>
    /// Each revenge reply replaces this list as a whole, so a reference taken earlier keeps the old
    /// list.
    /// </summary>
    public List<BalanceArenaInfo> RevengeInfoList = new List<BalanceArenaInfo>();
    public List<ArenaRecordInfo> recordList = new List<ArenaRecordInfo>();
    /// <summary>
    /// Every rank reply builds both rank lists as new objects, so a caller still holding the
    /// previous list sees the old data.
    /// </summary>
    public List<BalanceArenaInfo> otherRankList = new List<BalanceArenaInfo>();
    public List<BalanceArenaInfo> serverOtherRankList = new List<BalanceArenaInfo>();
    /// <summary>
    /// After a hot-hero reply this holds four lists by index: 0 tank, 1 dps, 2 aid, 3 ban.
    /// </summary>
    public List<List<core.Balance.rank>> hotCardList = new List<List<core.Balance.rank>>();
    public List<BalanceWinReward> winRewardList = new List<BalanceWinReward>();
    //本周免费英雄
    public List<CardInfo> weekFreeCardList = new List<CardInfo>();
    //已看过的新解锁英雄(平衡卡id), saved per player as newUnLockIdString
    public Dictionary<int, int> NewUnLockCardBalanceIDList = new Dictionary<int, int>();
    /// <summary>
    /// Holds comma-separated balance ids read from local save. NewUnLockCardBalanceIDList is
    /// rebuilt from it, with each id as both key and value.
    /// </summary>
    public string newUnLockIdString = string.Empty;
    /// <summary>
    /// needShowRecordFlag is raised by the review push (33/0x14) and cleared when the review list
    /// (33/9) arrives.
    /// </summary>
    public bool needShowRecordFlag = false;
    public bool needShowRevengeFlag = false;

    //所有平衡卡(Heroes())及已解锁的平衡卡id
    private List<CardInfo> heroList = new List<CardInfo>();
    /// <summary>
    /// unlockIds and weekFreeIds copy the last hero-info reply and are empty before it. Until then
    /// every isUnlockCard check is false.
    /// </summary>
    private List<int> unlockIds = new List<int>();
    private List<int> weekFreeIds = new List<int>();

    private const int MAJOR = 33;

    /// <summary>
    /// Each reply id handled below must be registered here and removed again in Clear.
    /// </summary>
    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(MAJOR, 0x01, S2101_Balance_OpponentInfo, true);
        handler.RegisterHandler(MAJOR, 0x02, S2102_Balance_HeroInfo, true);
        handler.RegisterHandler(MAJOR, 0x03, S2103_Balance_TeamInfo, true);
        handler.RegisterHandler(MAJOR, 0x04, S2104_Balance_OwnInfo, true);
        handler.RegisterHandler(MAJOR, 0x05, S2105_Balance_SetTeam, true);
        handler.RegisterHandler(MAJOR, 0x08, S2108_Balance_RankInfo, true);
        handler.RegisterHandler(MAJOR, 0x09, S2109_Balance_FightReviews, true);
        handler.RegisterHandler(MAJOR, 0x0a, S210a_Balance_RefreshOpponent, true);
        handler.RegisterHandler(MAJOR, 0x12, S2112_Balance_RevengeInfo, true);
        handler.RegisterHandler(MAJOR, 0x13, S2113_Balance_UpdateRevenge, true);
        handler.RegisterHandler(MAJOR, 0x14, S2114_Balance_UpdateFightReview, true);
        handler.RegisterHandler(MAJOR, 0x15, S2115_Balance_HotHeroRank, true);
        handler.RegisterHandler(MAJOR, 0x17, S2117_Balance_DrawCardInfo, true);
        handler.RegisterHandler(MAJOR, 0x19, S2119_Balance_FunctionStatus, true);
    }

    /// <summary>
    /// Removes exactly the handlers Init added; the stored state fields keep their values.
    /// </summary>
    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(MAJOR, 0x01, S2101_Balance_OpponentInfo);
        handler.UnregisterHandler(MAJOR, 0x02, S2102_Balance_HeroInfo);
        handler.UnregisterHandler(MAJOR, 0x03, S2103_Balance_TeamInfo);
        handler.UnregisterHandler(MAJOR, 0x04, S2104_Balance_OwnInfo);
        handler.UnregisterHandler(MAJOR, 0x05, S2105_Balance_SetTeam);
        handler.UnregisterHandler(MAJOR, 0x08, S2108_Balance_RankInfo);
        handler.UnregisterHandler(MAJOR, 0x09, S2109_Balance_FightReviews);
        handler.UnregisterHandler(MAJOR, 0x0a, S210a_Balance_RefreshOpponent);
        handler.UnregisterHandler(MAJOR, 0x12, S2112_Balance_RevengeInfo);
        handler.UnregisterHandler(MAJOR, 0x13, S2113_Balance_UpdateRevenge);
        handler.UnregisterHandler(MAJOR, 0x14, S2114_Balance_UpdateFightReview);
        handler.UnregisterHandler(MAJOR, 0x15, S2115_Balance_HotHeroRank);
        handler.UnregisterHandler(MAJOR, 0x17, S2117_Balance_DrawCardInfo);
        handler.UnregisterHandler(MAJOR, 0x19, S2119_Balance_FunctionStatus);
    }

    #region requests
    /// <summary>
    /// Each request only sends. Where a reply handler is registered in Init, the answer arrives
    /// later in the matching S21xx method.
    /// </summary>
    public void OnC2101_Balance_OpponentInfo() { Session.session.Send(make_C2101_Balance_OpponentInfo.Make()); }
    public void OnC2102_Balance_HeroInfo() { Session.session.Send(make_C2102_Balance_HeroInfo.Make()); }
    public void OnC2103_Balance_TeamInfo(long _cid) { Session.session.Send(make_C2103_Balance_TeamInfo.Make(_cid)); }
    public void OnC2104_Balance_OwnInfo() { Session.session.Send(make_C2104_Balance_OwnInfo.Make()); }
    public void OnC2108_Balance_RankInfo() { Session.session.Send(make_C2108_Balance_RankInfo.Make()); }
    public void OnC2109_Balance_FightReviews() { Session.session.Send(make_C2109_Balance_FightReviews.Make()); }
    public void OnC210a_Balance_RefreshOpponent() { Session.session.Send(make_C210a_Balance_RefreshOpponent.Make()); }
    public void OnC210c_Balance_ChoosePrize(List<int> _choose) { Session.session.Send(make_C210c_Balance_ChoosePrize.Make(_choose)); }
    public void OnC210d_Balance_ReadFightReview(long _fightId) { Session.session.Send(make_C210d_Balance_ReadFightReview.Make(_fightId)); }
    public void OnC210e_Balance_RefreshBuyTimes(int _count) { Session.session.Send(make_C210e_Balance_RefreshBuyTimes.Make(_count)); }
    public void OnC2110_Balance_BuyFightTimes(int _count) { Session.session.Send(make_C2110_Balance_BuyFightTimes.Make(_count)); }
    public void OnC2111_Balance_BuyRevengeTimes(int _count) { Session.session.Send(make_C2111_Balance_BuyRevengeTimes.Make(_count)); }
    public void OnC2112_Balance_RevengeInfo() { Session.session.Send(make_C2112_Balance_RevengeInfo.Make()); }
    public void OnC2115_Balance_HotHeroRank() { Session.session.Send(make_C2115_Balance_HotHeroRank.Make()); }
    public void OnC2117_Balance_DrawCardInfo() { Session.session.Send(make_C2117_Balance_DrawCardInfo.Make()); }
    public void OnC2118_Balance_GiveUpChoose() { Session.session.Send(make_C2118_Balance_GiveUpChoose.Make()); }
    public void OnC2119_Balance_FunctionStatus() { Session.session.Send(make_C2119_Balance_FunctionStatus.Make()); }

    /// <summary>
    /// Holds at most one pending save. A second OnC2105 call before the reply replaces it, so only
    /// the later team gets OnSaved.
    /// </summary>
    private BalanceTeamData savingTeam = null;

    /// <summary>
    /// Sends the defence team (7 slots and the ban); S2105 tells the team it is stored.
    /// </summary>
    public void OnC2105_Balance_SetTeam(List<int> _balanceIds, BalanceTeamData _team)
    {
        // The reply handler reads nothing from its packet, so this field is the only link from the
        // reply back to the team that asked.
        savingTeam = _team;
        Session.session.Send(make_C2105_Balance_SetTeam.Make(_balanceIds));
    }
    #endregion

    #region replies
    private void S2101_Balance_OpponentInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_OpponentInfo.data data = _msg.GetPacketData<c2g.S_Balance_OpponentInfo.data>();
        SetOpponents(data.opponents);
    }

    private void S210a_Balance_RefreshOpponent(NetworkPacket _msg)
    {
        c2g.S_Balance_RefreshOpponent.data data = _msg.GetPacketData<c2g.S_Balance_RefreshOpponent.data>();
        // A failed refresh keeps the current opponents; only Success replaces them.
        if (data.result == core.ProtoEnum.GeneralErrorResult.Success)
        {
            SetOpponents(data.opponents);
        }
    }

    private void SetOpponents(List<core.Balance.player> _list)
    {
        // The list is cleared first so opponents missing from the new list disappear. Entries are
        // keyed by cid, so when a cid repeats, the last entry wins.
        otherThreeTeamInfoList.Clear();
        foreach (core.Balance.player item in _list)
        {
            BalanceArenaInfo info = ToInfo(item);
            otherThreeTeamInfoList[info.cid] = info;
        }
    }

    private void S2102_Balance_HeroInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_HeroInfo.data data = _msg.GetPacketData<c2g.S_Balance_HeroInfo.data>();
        // new List<int> copies the id lists, so the stored ids do not share the packet's lists.
        unlockIds = new List<int>(data.unlockIds);
        weekFreeIds = new List<int>(data.weekFreeIds);
        // Needs weekFreeIds set on the line above. It matches each hero's BalanceArenaTeamfreeId
        // against the free ids.
        weekFreeCardList = Heroes().FindAll(c => weekFreeIds.Contains(c.BalanceArenaTeamfreeId));
        // The heroes the player has already seen unlocked are kept on the device.
        newUnLockIdString = LocalSave.GetString("BalanceUnlockId" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id);
        NewUnLockCardBalanceIDList.Clear();
        // An empty or comma-only saved string yields no ids, and "3,,7" yields 3 and 7.
        foreach (string id in newUnLockIdString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int value = int.Parse(id);
            NewUnLockCardBalanceIDList[value] = value;
        }
    }

    /// <summary>
    /// A player's defence team: the own one fills myInfo.defendTeam, another's the offered
    /// opponent it belongs to.
    /// </summary>
    private void S2103_Balance_TeamInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_TeamInfo.data data = _msg.GetPacketData<c2g.S_Balance_TeamInfo.data>();
        BalanceArenaInfo owner = null;
        // The owner is looked up in order: the logged-in player, then the offered opponents, then
        // the revenge list. A cid found in none of them makes the reply return without changes.
        if (data.cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id)
        {
            owner = myInfo;
        }
        else if (!otherThreeTeamInfoList.TryGetValue(data.cid, out owner))
        {
            owner = RevengeInfoList.Find(r => r.cid == data.cid);
        }
        if (owner == null)
        {
            return;
        }
        List<CardInfo> slots = new List<CardInfo>();
        foreach (int balanceId in data.cardIds)
        {
            // Balance id 0 becomes a null slot, so an empty position keeps its place instead of
            // shortening the team.
            slots.Add(GetHero(balanceId));
        }
        owner.defendTeam.SetBalanceTeam(slots);
    }

    private void S2104_Balance_OwnInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_OwnInfo.data data = _msg.GetPacketData<c2g.S_Balance_OwnInfo.data>();
        // Both teams are held across SetData and put back afterwards. That way the teams already
        // loaded by 33/3 or a save stay on myInfo, whatever SetData does with those fields.
        BalanceTeamData defendTeam = myInfo.defendTeam;
        BalanceTeamData attackTeam = myInfo.attackTeam;
        myInfo.SetData(data.info);
        myInfo.defendTeam = defendTeam;
        myInfo.attackTeam = attackTeam;
        // Set here because this reply is always about the logged-in player.
        myInfo.isSelf = true;
    }

    private void S2105_Balance_SetTeam(NetworkPacket _msg)
    {
        // A reply with no save pending does nothing. The field is cleared before OnSaved, so a
        // save started from inside the callback is not wiped.
        if (savingTeam != null)
        {
            BalanceTeamData team = savingTeam;
            savingTeam = null;
            team.OnSaved();
        }
    }

    private void S2108_Balance_RankInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_RankInfo.data data = _msg.GetPacketData<c2g.S_Balance_RankInfo.data>();
        otherRankList = ToInfoList(data.rankList);
        serverOtherRankList = ToInfoList(data.serverRankList);
    }

    private void S2109_Balance_FightReviews(NetworkPacket _msg)
    {
        c2g.S_Balance_FightReviews.data data = _msg.GetPacketData<c2g.S_Balance_FightReviews.data>();
        recordList.Clear();
        foreach (core.FightReviewInfo.summary summary in data.reviews)
        {
            ArenaRecordInfo record = new ArenaRecordInfo();
            record.SetData(summary);
            recordList.Add(record);
        }
        // Records are sorted once, on arrival, with ArenaRecordInfo.CompareRecord. Receiving the
        // full list clears the out-of-date flag.
        recordList.Sort(ArenaRecordInfo.CompareRecord);
        needShowRecordFlag = false;
    }

    /// <summary>
    /// Pushed when someone attacked the player: the record list is out of date.
    /// </summary>
    private void S2114_Balance_UpdateFightReview(NetworkPacket _msg)
    {
        needShowRecordFlag = true;
    }

    private void S2112_Balance_RevengeInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_RevengeInfo.data data = _msg.GetPacketData<c2g.S_Balance_RevengeInfo.data>();
        RevengeInfoList = ToInfoList(data.revengeList);
    }

    /// <summary>
    /// Pushed when a new revenge target appears.
    /// </summary>
    private void S2113_Balance_UpdateRevenge(NetworkPacket _msg)
    {
        needShowRevengeFlag = true;
        // The fresh list comes back through S2112, which replaces RevengeInfoList.
        // needShowRevengeFlag stays raised.
        OnC2112_Balance_RevengeInfo();
    }

    private void S2115_Balance_HotHeroRank(NetworkPacket _msg)
    {
        c2g.S_Balance_HotHeroRank.data data = _msg.GetPacketData<c2g.S_Balance_HotHeroRank.data>();
        // Builds a new outer list each time, holding copies of the four rank lists in a fixed
        // order.
        hotCardList = new List<List<core.Balance.rank>>();
        hotCardList.Add(new List<core.Balance.rank>(data.tankRank));
        hotCardList.Add(new List<core.Balance.rank>(data.dpsRank));
        hotCardList.Add(new List<core.Balance.rank>(data.aidRank));
        hotCardList.Add(new List<core.Balance.rank>(data.banRank));
    }

    private void S2117_Balance_DrawCardInfo(NetworkPacket _msg)
    {
        c2g.S_Balance_DrawCardInfo.data data = _msg.GetPacketData<c2g.S_Balance_DrawCardInfo.data>();
        winRewardList.Clear();
        foreach (c2g.S_Balance_DrawCardInfo.prize prize in data.prizes)
        {
            BalanceWinReward reward = new BalanceWinReward();
            reward.index = prize.index;
            reward.sequence = prize.sequence;
            reward.times = prize.times;
            // Each prize keeps its index, sequence and times, and its type, id and count are
            // wrapped in one RewardStruct.
            reward.reward = new RewardStruct(prize.type, prize.id, prize.count);
            winRewardList.Add(reward);
        }
    }

    private void S2119_Balance_FunctionStatus(NetworkPacket _msg)
    {
        c2g.S_Balance_FunctionStatus.data data = _msg.GetPacketData<c2g.S_Balance_FunctionStatus.data>();
        // The reply gives seconds from now, and each is added to the server clock read once on
        // arrival. For example, openTime 3600 at 10:00:00 server time stores 11:00:00.
        DateTime now = PluginSingleton<VersionMgr>.Instance.serverNow;
        statue.functionStatus = (BalanceStatus)data.status;
        statue.model = (BalanceModel)data.model;
        statue.openTime = now.AddSeconds(data.openTime);
        statue.closeTime = now.AddSeconds(data.closeTime);
        statue.dayAccountTime = now.AddSeconds(data.dayAccountTime);
        statue.weekAccountTime = now.AddSeconds(data.weekAccountTime);
        statue.accountSeconds = data.accountSeconds;
    }

    private List<BalanceArenaInfo> ToInfoList(List<core.Balance.player> _list)
    {
        List<BalanceArenaInfo> result = new List<BalanceArenaInfo>();
        foreach (core.Balance.player item in _list)
        {
            result.Add(ToInfo(item));
        }
        return result;
    }

    /// <summary>
    /// A player with his defence team as its balance ids name it.
    /// </summary>
    private BalanceArenaInfo ToInfo(core.Balance.player _item)
    {
        BalanceArenaInfo info = new BalanceArenaInfo();
        info.SetData(_item);
        // ConvertAll keeps slot order and turns balance id 0 into a null slot, the same as S2103.
        info.defendTeam.SetBalanceTeam(_item.cardIds.ConvertAll(GetHero));
        return info;
    }
    #endregion

    #region queries
    public bool isUnlockCard(int _balanceId)
    {
        // A week-free hero counts as unlocked even when its id is not in unlockIds.
        return unlockIds.Contains(_balanceId) || weekFreeIds.Contains(_balanceId);
    }

    public bool isWeekFreeCard(int _balanceId)
    {
        return weekFreeIds.Contains(_balanceId);
    }

    /// <summary>
    /// The heroes an attack team may use: all unlocked and free ones.
    /// </summary>
    public List<CardInfo> AtkViewShowList()
    {
        // FindAll returns a new list in the cached hero order, so callers can change it without
        // touching heroList.
        return Heroes().FindAll(c => isUnlockCard(c.BalanceArenaTeamfreeId));
    }

    /// <summary>
    /// The heroes a defence team may use and ban from: every balance hero, unlocked first.
    /// </summary>
    public List<CardInfo> DefViewShowList()
    {
        // Unlocked heroes come first, then the rest, each group in the cached order. For example,
        // heroes A, B, C with only B unlocked give B, A, C.
        List<CardInfo> list = AtkViewShowList();
        list.AddRange(Heroes().FindAll(c => !isUnlockCard(c.BalanceArenaTeamfreeId)));
        return list;
    }

    private CardInfo GetHero(int _balanceId)
    {
        // Id 0 marks an empty slot and gives null. An id with no matching hero also gives null,
        // from Find.
        return _balanceId == 0 ? null : Heroes().Find(c => c.BalanceArenaTeamfreeId == _balanceId);
    }

    /// <summary>
    /// Every balance hero (RefBalanceCard), made on first use: teams that arrive before the hero
    /// info (33/2) name them too.
    /// </summary>
    private List<CardInfo> Heroes()
    {
        // Built once from RefBalanceCard. While GetAll yields nothing, the list stays empty and
        // the build is tried again on every call.
        if (heroList.Count == 0)
        {
            foreach (RefBalanceCard refCard in RefBalanceCard.GetAll())
            {
                heroList.Add(CardInfo.CreateBalanceCard(refCard));
            }
        }
        return heroList;
    }
    #endregion
}
