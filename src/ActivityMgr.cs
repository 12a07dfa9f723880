/*
 * Keeps the client's copy of the activity centre's state and updates it from server replies. Init
 * registers one handler per reply with ProtolHandler, and Clear unregisters the same set. The Send
 * and request methods only build and send packets; every state change arrives later through a
 * handler. The list reply rebuilds the per-type entry dictionary, which the panel and time
 * properties read, while icon updates patch single entries. Handlers that change what a tab shows
 * post ACT_UPDATE_BUBBLE, and listeners then re-read badges through CheckHasActivityTODO.
 */
using System;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The activities: the activity list with each entry's icon state, title and time (12/15, updated
/// by 12/17), gold buying (12/15, 12/16), check-in (2/112, 2/113), login prizes (2/119, 2/120),
/// the crystal wheel (12/171, 12/172, 12/175), the time-limited draw (12/26, 12/27), the
/// recharge lottery (12/51, 12/53, 12/54), treasure hunt (12/151), fate draw (12/176), the
/// dream gifts (12/251, 12/252) and the VIP reward activity's welfare gifts (12/70). Handlers registered here run before the windows' own ones for
/// the same reply, so the windows redraw from the state stored here.
/// </summary>
public class ActivityMgr : PluginSingleton<ActivityMgr>
{
    /// <summary>
    /// An activity's entry as the list names it: title and begin time (seconds).
    /// </summary>
    public class ActivityPanelInfo
    {
        public string title = string.Empty;
        public int beginTime;
    }

    /// <summary>
    /// An activity whose begin time is shown as a date.
    /// </summary>
    public class ActivityTimeInfo
    {
        public string title = string.Empty;
        /// <summary>
        /// Stays at DateTime.MinValue when the activity is not in the current list.
        /// </summary>
        public DateTime beginTime = DateTime.MinValue;
    }

    /// <summary>
    /// Rebuilt from the consume gift entry on each list reply. beginDay takes that entry's begin
    /// time unchanged, and isOpen is true unless the entry's icon state is eIST_No.
    /// </summary>
    public class ConsumeRwdInfo
    {
        public string title = string.Empty;
        public int beginDay;
        public bool isOpen;
        public int canGetNum;
    }

    /// <summary>
    /// Used twice, once for the festival collect entry and once for the collect activity entry.
    /// SetActivity fills each one, and a later list reply overwrites it.
    /// </summary>
    public class CollectPanelInfo
    {
        public string activityName = string.Empty;
        public int beginTime;
    }

    /// <summary>
    /// Title and date come from the list entry in SetActivity. freeNum changes only on a successful
    /// treasure hunt reply, so the two halves update independently.
    /// </summary>
    public class TreasurePanelInfo
    {
        public string title = string.Empty;
        public DateTime beginTime = DateTime.MinValue;
        public int freeNum;
    }

    /// <summary>
    /// data is replaced with a fresh snapshot each time the daily recharge entry passes through
    /// SetActivity.
    /// </summary>
    public class DailyRechargeInfo
    {
        public ActivityPanelInfo data = new ActivityPanelInfo();
    }

    /// <summary>
    /// Only the two dates are written in this class, from the time-limited reward draw's list
    /// entry.
    /// </summary>
    public class SuperSpecialDrawInfo
    {
        public int probability;
        public int cardID;
        public DateTime beginTime = DateTime.MinValue;
        public DateTime endTime = DateTime.MinValue;
    }

    public class DivinationRebate
    {
        public int discount = 100;
    }

    public class VersionUpdateRwdInfo
    {
        public FetchStatus status = FetchStatus.CanNotFetch;
    }

    /// <summary>
    /// Raised by the icon update handler with the activity's type and whether its new icon state is
    /// IconShowTypeHasReward. It fires after the entry has been stored, so subscribers that query
    /// this class see the new state.
    /// </summary>
    public static event Action<ActivityType, bool> onActivityRedTagEvent;
    /// <summary>
    /// Raised only for the VersionUpdate activity: true while its icon state is anything but
    /// eIST_No.
    /// </summary>
    public static event Action<bool> onVUActivityIconEvent;

    /// <summary>
    /// Latest list entry per activity type. The list reply clears and refills it, and icon updates
    /// patch single entries. A type not found here reads as icon eIST_No, with an empty title and
    /// begin time 0.
    /// </summary>
    private Dictionary<ActivityType, core.ActivityItem.data> activities = new Dictionary<ActivityType, core.ActivityItem.data>();

    //金币购买次数
    public int BuyGoldTimes = 0;
    /// <summary>
    /// Both gold-buy counts are taken as the server sends them, either from the list reply or from
    /// a successful gold buy.
    /// </summary>
    public int SurplusBuyGoldTimes = 0;

    //签到
    public bool signedToday = false;
    /// <summary>
    /// Set from the load reply, or from a successful check-in reply, which also sets signedToday to
    /// true.
    /// </summary>
    public int signInCount = 0;

    //七日登录和节日登录
    public core.LoginPrizeInfo.data sevenLoginData = new core.LoginPrizeInfo.data();
    /// <summary>
    /// Null means the latest prize reply held no festival set. sevenLoginData is different: it
    /// keeps its last value when set 1 is missing from a reply.
    /// </summary>
    public core.LoginPrizeInfo.data loginPrizes = null;

    /// <summary>
    /// Title and dates come from the activity list. Costs, pond, grid and awards come from the part
    /// info reply. A draw reply changes only the free draw count.
    /// </summary>
    public CrystalDrawInfo crystalDrawInfo = new CrystalDrawInfo();

    //限时占卜
    public core.TDCActivityInfo.data timeDivineInfo = new core.TDCActivityInfo.data();
    public int divineScore = 0;
    public int divineRank = 0;
    /// <summary>
    /// Replaced by the list object from each rank reply.
    /// </summary>
    public List<core.PlayerRankInfo.data> divineRankList = new List<core.PlayerRankInfo.data>();
    /// <summary>
    /// Cleared and rebuilt from every time divination info reply, in the reply's order, which
    /// GetRankReward relies on.
    /// </summary>
    public List<RankRewardInfo> divineRewards = new List<RankRewardInfo>();
    /// <summary>
    /// Absolute time at which a free divination try becomes available. MinValue means no info has
    /// arrived yet, and it then compares as already due.
    /// </summary>
    public DateTime nextFreeTryTime = DateTime.MinValue;

    //充值抽奖
    public core.RLActivityInfo.data rechargeDrawInfo = new core.RLActivityInfo.data();
    /// <summary>
    /// Replaced as a whole by the panel reply (12/51) or the list update (12/54), one DrawItemInfo
    /// per grid.
    /// </summary>
    public List<DrawItemInfo> rechargeDrawList = new List<DrawItemInfo>();

    public TreasurePanelInfo treasurePanelInfo = new TreasurePanelInfo();
    //命运召唤剩余次数
    public int remainDrawNum = 0;
    public List<DreamGiftInfo> dreamGiftList = new List<DreamGiftInfo>();
    /// <summary>
    /// Keyed by rewardID. If a reply holds duplicate ids, the last one wins.
    /// </summary>
    public Dictionary<int, VipGiftInfo> welfareAwards = new Dictionary<int, VipGiftInfo>();
    public ConsumeRwdInfo consumeRwdInfo = new ConsumeRwdInfo();
    public SuperSpecialDrawInfo superSpecialDrawInfo = new SuperSpecialDrawInfo();
    public DivinationRebate divinationRebate = new DivinationRebate();
    public VersionUpdateRwdInfo versionUpdateRwdInfo = new VersionUpdateRwdInfo();
    public DailyRechargeInfo drInfo = new DailyRechargeInfo();
    public CollectPanelInfo fcPannelInfo = new CollectPanelInfo();
    public CollectPanelInfo collectPanelInfo = new CollectPanelInfo();
    /// <summary>
    /// This name and exchangeActName are written by SetActivity only. A list reply that no longer
    /// contains the activity does not reset them.
    /// </summary>
    public string playerReturnName = string.Empty;
    public string exchangeActName = string.Empty;

    //看过的梦幻礼包
    private HashSet<int> seenDreamGifts = new HashSet<int>();
    //有新内容的活动记录 (DaysType)
    private HashSet<byte> activityRecords = new HashSet<byte>();

    // The activity list's entries, by the tab that reads them.
    public ActivityPanelInfo sprintLvInfo { get { return GetPanelInfo(ActivityType.eAT_SprintLevel); } }
    /// <summary>
    /// Each of these properties builds a new object from the current entry on every read. A held
    /// result does not see later updates, and writing to it changes nothing here.
    /// </summary>
    public ActivityPanelInfo investmentInfo { get { return GetPanelInfo(ActivityType.eAT_Investment); } }
    public ActivityPanelInfo accumRechargeInfo { get { return GetPanelInfo(ActivityType.eAT_RechargeGift); } }
    public ActivityPanelInfo arGetCardInfo { get { return GetPanelInfo(ActivityType.eAT_ActRechargeGetCard); } }
    public ActivityPanelInfo onceRechargeInfo { get { return GetPanelInfo(ActivityType.eAT_DailyRecharge); } }
    public ActivityPanelInfo consumeDrawInfo { get { return GetPanelInfo(ActivityType.ActConsumeLottery); } }
    public ActivityPanelInfo serverSevenDayInfo { get { return GetPanelInfo(ActivityType.ActSevenDayEvent); } }
    public ActivityPanelInfo flameGoldInfo { get { return GetPanelInfo(ActivityType.FlameGoldRank); } }
    public ActivityPanelInfo vaInfo { get { return GetPanelInfo(ActivityType.VipRewardActivity); } }
    public ActivityPanelInfo agatePanel { get { return GetPanelInfo(ActivityType.ActAgate); } }
    public ActivityPanelInfo saltEquipInfo { get { return GetPanelInfo(ActivityType.ActSalt); } }
    /// <summary>
    /// The time variants turn the entry's begin seconds into a local DateTime through TimeUtil. For
    /// a missing entry the date stays MinValue.
    /// </summary>
    public ActivityTimeInfo rebateStoreInfo { get { return GetTimeInfo(ActivityType.eAT_RebateStore); } }
    public ActivityTimeInfo limitGetInfo { get { return GetTimeInfo(ActivityType.LimitGetActivity); } }
    public ActivityTimeInfo limitGroupBuyInfo { get { return GetTimeInfo(ActivityType.eAT_GroupBuyActivity); } }

    /// <summary>
    /// Every registration here has a matching UnregisterHandler in Clear with the same module, id
    /// and method. Add or remove both together, or a handler will be left behind or missing.
    /// </summary>
    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(12, 15, S0c0f_LoadSacrificeList, true);
        handler.RegisterHandler(12, 16, S0c10_DoSacrifice, true);
        handler.RegisterHandler(12, 17, S0c11_UpdateActivityIcon, true);
        handler.RegisterHandler(2, 112, S0270_LoadSignInInfo, true);
        handler.RegisterHandler(2, 113, S0271_SignIn, true);
        handler.RegisterHandler(2, 119, S0277_LoginPrizeInfo, true);
        handler.RegisterHandler(2, 120, S0278_PickUpLoginPrize, true);
        handler.RegisterHandler(12, 171, S0cab_CrystalDraw, true);
        handler.RegisterHandler(12, 172, S0cac_CrystalDrawPartInfo, true);
        handler.RegisterHandler(12, 175, S0caf_CrystalDrawPond, true);
        handler.RegisterHandler(12, 26, S0c1a_TimeDivinationInfo, true);
        handler.RegisterHandler(12, 27, S0c1b_QueryTimeDivinationRank, true);
        handler.RegisterHandler(12, 51, S0c33_RechargeLotteryPanel, true);
        handler.RegisterHandler(12, 53, S0c35_UpdateRechargeLottery, true);
        handler.RegisterHandler(12, 54, S0c36_UpdateRechargeLotteryList, true);
        handler.RegisterHandler(12, 151, S0c97_SubmitTreasureHunt, true);
        handler.RegisterHandler(12, 176, S0cb0_FateDrawInfo, true);
        handler.RegisterHandler(12, 251, S0cfb_DreamGiftPanel, true);
        handler.RegisterHandler(12, 252, S0cfc_DGRequestBuyCrystal, true);
        handler.RegisterHandler(12, 70, S0c46_VipWelfareAwards, true);
    }

    /// <summary>
    /// Only unregisters the handlers. Stored state, such as the activity entries, seen dream gifts
    /// and tab records, is left as it is.
    /// </summary>
    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(12, 15, S0c0f_LoadSacrificeList);
        handler.UnregisterHandler(12, 16, S0c10_DoSacrifice);
        handler.UnregisterHandler(12, 17, S0c11_UpdateActivityIcon);
        handler.UnregisterHandler(2, 112, S0270_LoadSignInInfo);
        handler.UnregisterHandler(2, 113, S0271_SignIn);
        handler.UnregisterHandler(2, 119, S0277_LoginPrizeInfo);
        handler.UnregisterHandler(2, 120, S0278_PickUpLoginPrize);
        handler.UnregisterHandler(12, 171, S0cab_CrystalDraw);
        handler.UnregisterHandler(12, 172, S0cac_CrystalDrawPartInfo);
        handler.UnregisterHandler(12, 175, S0caf_CrystalDrawPond);
        handler.UnregisterHandler(12, 26, S0c1a_TimeDivinationInfo);
        handler.UnregisterHandler(12, 27, S0c1b_QueryTimeDivinationRank);
        handler.UnregisterHandler(12, 51, S0c33_RechargeLotteryPanel);
        handler.UnregisterHandler(12, 53, S0c35_UpdateRechargeLottery);
        handler.UnregisterHandler(12, 54, S0c36_UpdateRechargeLotteryList);
        handler.UnregisterHandler(12, 151, S0c97_SubmitTreasureHunt);
        handler.UnregisterHandler(12, 176, S0cb0_FateDrawInfo);
        handler.UnregisterHandler(12, 251, S0cfb_DreamGiftPanel);
        handler.UnregisterHandler(12, 252, S0cfc_DGRequestBuyCrystal);
        handler.UnregisterHandler(12, 70, S0c46_VipWelfareAwards);
    }

    #region 请求
    /// <summary>
    /// These senders change no local state. The matching reply handlers do that when the server
    /// answers.
    /// </summary>
    public void Send_LoadSacrificeList() { Session.session.Send(make_C0c0f_LoadSacrificeList.Make()); }
    public void Send_LoadSignInInfo() { Session.session.Send(make_C0270_LoadSignInInfo.Make()); }
    public void Send_SignIn() { Session.session.Send(make_C0271_SignIn.Make()); }
    public void RequestLoginPrizeInfo() { Session.session.Send(make_C0277_LoginPrizeInfo.Make()); }
    /// <summary>
    /// The reply (2/120) only triggers RequestLoginPrizeInfo, so the picked-up state shows after
    /// that second round trip.
    /// </summary>
    public void PickUpLoginPrize(int _type, int _dayIdx) { Session.session.Send(make_C0278_PickUpLoginPrize.Make(_type, _dayIdx)); }
    public void Send_RequireLevelReward() { Session.session.Send(make_C0c21_RequireLevelReward.Make()); }
    public void Send_LvCompetitionClose() { Session.session.Send(make_C1064_LevelCompeteClose.Make()); }
    public void Send_PowerCompetitionClose() { Session.session.Send(make_C1074_FightPowerCompeteClose.Make()); }
    public void Send_OpenActivityPanel(int _reason) { Session.session.Send(make_C0caa_OpenActivityPanel.Make(_reason)); }
    public void Send_C0aac_CrystalDrawPartInfo() { Session.session.Send(make_C0cac_CrystalDrawPartInfo.Make()); }
    public void Send_C0cab_CrystalDraw(bool _isTen) { Session.session.Send(make_C0cab_CrystalDraw.Make(_isTen)); }
    public void Send_QueryTimeDivinationRank() { Session.session.Send(make_C0c1b_QueryTimeDivinationRank.Make()); }
    public void Send_SubmitRechargeLottery(int _times) { Session.session.Send(make_C0c34_SubmitRechargeLottery.Make(_times)); }
    public void Send_C0c97_SubmitTreasureHunt(int _times) { Session.session.Send(make_C0c97_SubmitTreasureHunt.Make(_times)); }
    public void Send_C0cb0_FateDrawInfo() { Session.session.Send(make_C0cb0_FateDrawInfo.Make()); }
    public void Send_C0cad_RequestFateAwardList(long _cardSid, bool _isTen, bool _useItem) { Session.session.Send(make_C0cad_RequestFateAwardList.Make(_cardSid, _isTen, _useItem)); }
    public void Send_C0cfb_DreamGiftPanel() { Session.session.Send(make_C0cfb_DreamGiftPanel.Make()); }
    /// <summary>
    /// The key is sent unchanged.
    /// </summary>
    public void Send_C3001_ClientRedPoint(string _key) { Session.session.Send(make_C3001_ClientRedPoint.Make(_key)); }

    /// <summary>
    /// Asks the server for a dream gift order. The gift counts as bought only when the server's
    /// reply (12/252) says so after the store has been paid.
    /// </summary>
    public void Send_C0cfc_DGRequestBuyCrystal(int _aId, int _rechargeId, string _productId, string _platform, int _activity, int _payChannel)
    {
        Session.session.Send(make_C0cfc_DGRequestBuyCrystal.Make(_aId, _rechargeId, _productId, _platform, _activity, _payChannel));
    }
    #endregion

    #region 查询
    /// <summary>
    /// A type absent from the list counts as eIST_No, which the tab checks and the consume entry
    /// treat as not showing.
    /// </summary>
    public IconShowType GetIconShowType(ActivityType _type)
    {
        core.ActivityItem.data item;
        if (activities.TryGetValue(_type, out item))
            return (IconShowType)item.iconShowType;
        return IconShowType.eIST_No;
    }

    /// <summary>
    /// Whether a tab has something to do: what the client holds for the tabs it tracks, and for
    /// the others a reward waiting on the activity of the same name.
    /// </summary>
    public bool CheckHasActivityTODO(eActivityType _type)
    {
        switch (_type)
        {
            case eActivityType.eAT_Signin:
                return !signedToday;
            case eActivityType.ActLoginSevenDay:
                // The seven-day tab is marked when any day in canPickUp holds the value 1.
                return sevenLoginData.canPickUp.Contains(1);
            case eActivityType.ActFestival:
                // The null check is needed because loginPrizes is null when the last reply carried
                // no festival set.
                return loginPrizes != null && loginPrizes.canPickUp.Contains(1);
            case eActivityType.eAT_ConsumeGift:
                return GetConsuemeCanGetRwdNum() > 0;
            case eActivityType.eAT_TimeLimitDrawCard:
                // Needs the activity icon to be shown and the free-try time to be reached. For
                // example, with nextFreeTryTime at 10:05:00 and Now at 10:04:59 the result is
                // false; at 10:05:00 it is true, since the test is <=.
                return GetIconShowType(ActivityType.ActTimeLimitDrawCard) != IconShowType.eIST_No && nextFreeTryTime <= PluginSingleton<VersionMgr>.Instance.Now;
            case eActivityType.ActRechargeLottery:
                // Needs both a remaining lottery count and room under the maximum. For example,
                // remain 2, used 5, max 5 gives false.
                return rechargeDrawInfo.lotteryRemain > 0 && rechargeDrawInfo.lotteryUsed < rechargeDrawInfo.lotteryMax;
            case eActivityType.ActivateDraw:
                return crystalDrawInfo.freeDrawNum > 0;
            case eActivityType.TreasureHunt:
                return treasurePanelInfo.freeNum > 0;
            case eActivityType.ActFateDraw:
                return remainDrawNum > 0;
            case eActivityType.DreamGift:
                // This record is set when a dream gift panel reply lists a gift not yet seen, and
                // removed through DelActivityRecord.
                return activityRecords.Contains((byte)DaysType.Gift);
        }
        ActivityType at;
        // Fallback for tabs not handled above. The tab's enum name is parsed as an ActivityType
        // name, so this works only where both enums have a member with exactly that name. A tab
        // with no match, or with an entry not in the HasReward state, gives false.
        return Enum.TryParse(_type.ToString(), out at) && GetIconShowType(at) == IconShowType.IconShowTypeHasReward;
    }

    /// <summary>
    /// The activity centre's badge: some tab has something to do.
    /// </summary>
    public bool CheckActivityRedTagShow()
    {
        // Returns at the first tab with something to do. Guild_InperilBoss is skipped, so it never
        // lights the badge.
        foreach (eActivityType type in Enum.GetValues(typeof(eActivityType)))
        {
            if (type != eActivityType.Guild_InperilBoss && CheckHasActivityTODO(type))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the count stored from the consume gift entry at the last list reply, or 0 if that
    /// entry was missing.
    /// </summary>
    public int GetConsuemeCanGetRwdNum()
    {
        return consumeRwdInfo.canGetNum;
    }

    /// <summary>
    /// The reward range a rank falls in; null when none does.
    /// </summary>
    public static RankRewardInfo GetRankReward(int _rank, List<RankRewardInfo> _rewards)
    {
        // Takes the first range in list order whose inclusive bounds contain the rank. For
        // example, with ranges 1–3 and 4–10, rank 5 gets the second; if ranges overlap, the
        // earlier one wins.
        return _rewards.Find(r => r.beginRank <= _rank && _rank <= r.endRank);
    }

    /// <summary>
    /// The check-in rewards of a month from the config; null for a month it has no row for.
    /// </summary>
    public SignRwdInfo GetSignRwdInfo(int _month)
    {
        // Adds one entry per reward id, in config order, so dayRewards[i] holds the rewards of the
        // i-th listed id.
        RefSignInInfo reference = RefSignInInfo.GetRef(_month);
        if (reference == null)
            return null;
        SignRwdInfo info = new SignRwdInfo();
        info.month = _month;
        foreach (int rewardId in reference.RewardList)
        {
            info.dayRewards.Add(RefReward.GetRewardList(rewardId));
        }
        return info;
    }

    /// <summary>
    /// The player has seen every dream gift on sale now.
    /// </summary>
    public void SaveAllDreamGifts()
    {
        // Marks only the ids in the current list; gifts that arrive later are still unseen. It
        // does not remove the DreamGift tab record; DelActivityRecord does that.
        foreach (DreamGiftInfo gift in dreamGiftList)
        {
            seenDreamGifts.Add(gift.aId);
        }
    }

    public void DelActivityRecord(byte _daysType)
    {
        // Removing a type that is not in the set does nothing, but the bubble message is sent
        // either way.
        activityRecords.Remove(_daysType);
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    private ActivityPanelInfo GetPanelInfo(ActivityType _type)
    {
        // A type not in the list gives an empty title and begin time 0.
        ActivityPanelInfo info = new ActivityPanelInfo();
        core.ActivityItem.data item;
        if (activities.TryGetValue(_type, out item))
        {
            info.title = item.title;
            info.beginTime = item.beginTime;
        }
        return info;
    }

    private ActivityTimeInfo GetTimeInfo(ActivityType _type)
    {
        ActivityTimeInfo info = new ActivityTimeInfo();
        core.ActivityItem.data item;
        if (activities.TryGetValue(_type, out item))
        {
            info.title = item.title;
            // beginTime is in seconds. Multiplying by 1000L makes the product a long, so large
            // values such as 3,000,000 seconds give 3,000,000,000 ms without int overflow.
            info.beginTime = TimeUtil.FromUTCByTimeZone(item.beginTime * 1000L);
        }
        return info;
    }

    private static RewardStruct ToReward(core.FightPrize.data _prize)
    {
        // The prize type number is cast straight to PrizeType, and the id and amount are passed on
        // unchanged.
        return new RewardStruct((PrizeType)_prize.prizeType, _prize.prizeID, _prize.amount);
    }
    #endregion

    #region 活动列表和金币购买
    /// <summary>
    /// The activity list: every activity's icon state, title and time, and today's gold buys.
    /// </summary>
    private void S0c0f_LoadSacrificeList(NetworkPacket _msg)
    {
        c2g.S_LoadSacrificeList.data data = _msg.GetPacketData<c2g.S_LoadSacrificeList.data>();
        BuyGoldTimes = data.buyTimes;
        SurplusBuyGoldTimes = data.surplusTimes;
        // Clearing first drops activities that are missing from this reply. Fields that
        // SetActivity fills, such as playerReturnName, are not reset, so they keep earlier values.
        activities.Clear();
        foreach (core.ActivityItem.data item in data.activities)
        {
            SetActivity(item);
        }
        // Rebuilt from scratch on every reply. If the consume entry is missing, the defaults stay:
        // closed, with 0 rewards to get, which clears the consume tab's badge.
        consumeRwdInfo = new ConsumeRwdInfo();
        core.ActivityItem.data consume;
        if (activities.TryGetValue(ActivityType.eAT_ConsumeGift, out consume))
        {
            consumeRwdInfo.title = consume.title;
            consumeRwdInfo.beginDay = consume.beginTime;
            consumeRwdInfo.isOpen = consume.iconShowType != (int)IconShowType.eIST_No;
            consumeRwdInfo.canGetNum = consume.canGetNum;
        }
        // Both messages go out only after all state is stored, so listeners read the new list.
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
        WinMsg.SendMsg(WinMsgType.HAPPYSEVEN_UPDATE);
    }

    /// <summary>
    /// Stores the entry by its type, replacing any earlier one, then copies title or dates into the
    /// info object that type has, if any. Other types live only in the dictionary. Dates are
    /// converted with the same seconds-to-milliseconds step as GetTimeInfo.
    /// </summary>
    private void SetActivity(core.ActivityItem.data _item)
    {
        ActivityType type = (ActivityType)_item.type;
        activities[type] = _item;
        switch (type)
        {
            case ActivityType.eAT_PlayerReturn:
                playerReturnName = _item.title;
                break;
            case ActivityType.ExchangeActivity:
                exchangeActName = _item.title;
                break;
            case ActivityType.ActDailyRecharge:
                // Reads back the entry just stored, so it must come after the dictionary write
                // above.
                drInfo.data = GetPanelInfo(type);
                break;
            case ActivityType.eAT_FestivalCollect:
                fcPannelInfo.activityName = _item.title;
                fcPannelInfo.beginTime = _item.beginTime;
                break;
            case ActivityType.FestivalCollectActivity:
                collectPanelInfo.activityName = _item.title;
                collectPanelInfo.beginTime = _item.beginTime;
                break;
            case ActivityType.TreasureHunt:
                treasurePanelInfo.title = _item.title;
                treasurePanelInfo.beginTime = TimeUtil.FromUTCByTimeZone(_item.beginTime * 1000L);
                break;
            case ActivityType.ActivateDraw:
                crystalDrawInfo.title = _item.title;
                crystalDrawInfo.beginTime = TimeUtil.FromUTCByTimeZone(_item.beginTime * 1000L);
                crystalDrawInfo.endTime = TimeUtil.FromUTCByTimeZone(_item.endTime * 1000L);
                break;
            case ActivityType.ActTimeLimitRewardDraw:
                superSpecialDrawInfo.beginTime = TimeUtil.FromUTCByTimeZone(_item.beginTime * 1000L);
                superSpecialDrawInfo.endTime = TimeUtil.FromUTCByTimeZone(_item.endTime * 1000L);
                break;
        }
    }

    /// <summary>
    /// An activity's icon changed (the activity is a RefActivity id): its entry takes the new icon
    /// state, and the windows that show it are told.
    /// </summary>
    private void S0c11_UpdateActivityIcon(NetworkPacket _msg)
    {
        c2g.S_UpdateActivityIcon.data data = _msg.GetPacketData<c2g.S_UpdateActivityIcon.data>();
        RefActivity refActivity = RefActivity.GetRef(data.activity);
        // An unknown activity id drops the update, with no event or message sent.
        if (refActivity == null)
            return;
        ActivityType type = refActivity.Type;
        core.ActivityItem.data item;
        if (!activities.TryGetValue(type, out item))
        {
            // A type not yet listed gets a bare entry carrying only its type and the new icon
            // state, with no title or times.
            item = new core.ActivityItem.data();
            item.type = (int)refActivity.Type;
        }
        item.iconShowType = data.iconShowType;
        // Going through SetActivity also refreshes the derived info objects. For a bare entry they
        // take its default values.
        SetActivity(item);
        IconShowType icon = (IconShowType)item.iconShowType;
        if (type == ActivityType.VersionUpdate && onVUActivityIconEvent != null)
            onVUActivityIconEvent(icon != IconShowType.eIST_No);
        // Fired for every type, with true only for IconShowTypeHasReward.
        if (onActivityRedTagEvent != null)
            onActivityRedTagEvent(type, icon == IconShowType.IconShowTypeHasReward);
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
        WinMsg.SendMsg(WinMsgType.HAPPYSEVEN_UPDATE);
    }

    private void S0c10_DoSacrifice(NetworkPacket _msg)
    {
        c2g.S_DoSacrifice.data data = _msg.GetPacketData<c2g.S_DoSacrifice.data>();
        // On failure, the result code's name is shown as the message and both counts stay as they
        // were.
        if (data.ret != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.ret.ToString());
            return;
        }
        BuyGoldTimes = data.buyTimes;
        SurplusBuyGoldTimes = data.surplusTimes;
    }
    #endregion

    #region 签到和登录奖励
    private void S0270_LoadSignInInfo(NetworkPacket _msg)
    {
        c2g.S_LoadSignInInfo.data data = _msg.GetPacketData<c2g.S_LoadSignInInfo.data>();
        signedToday = data.signedToday;
        signInCount = data.signInCount;
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    private void S0271_SignIn(NetworkPacket _msg)
    {
        c2g.S_SignIn.data data = _msg.GetPacketData<c2g.S_SignIn.data>();
        if (data.ret != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.ret.ToString());
            return;
        }
        // Set locally on success, because the reply supplies only the new count.
        signedToday = true;
        signInCount = data.signInCount;
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    /// <summary>
    /// Prize set 1 is the seven-day login; a higher id is the festival login of the time.
    /// </summary>
    private void S0277_LoginPrizeInfo(NetworkPacket _msg)
    {
        c2g.S_LoginPrizeInfo.data data = _msg.GetPacketData<c2g.S_LoginPrizeInfo.data>();
        // Reset before the loop so that a reply without a festival set clears it. If several sets
        // other than 1 arrive, the last one is kept.
        loginPrizes = null;
        foreach (core.LoginPrizeInfo.data prize in data.prizes)
        {
            if (prize.id == 1)
                sevenLoginData = prize;
            else
                loginPrizes = prize;
        }
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    /// <summary>
    /// The picked-up state comes with a fresh login prize reply.
    /// </summary>
    private void S0278_PickUpLoginPrize(NetworkPacket _msg)
    {
        RequestLoginPrizeInfo();
    }
    #endregion

    #region 水晶转盘
    private void S0cab_CrystalDraw(NetworkPacket _msg)
    {
        c2g.S_CrystalDraw.data data = _msg.GetPacketData<c2g.S_CrystalDraw.data>();
        // A failed draw leaves the free draw count unchanged.
        if (data.ret == core.ProtoEnum.GeneralErrorResult.GeneralOK)
            crystalDrawInfo.freeDrawNum = data.freeNum;
    }

    private void S0cac_CrystalDrawPartInfo(NetworkPacket _msg)
    {
        c2g.S_CrystalDrawPartInfo.data data = _msg.GetPacketData<c2g.S_CrystalDrawPartInfo.data>();
        // Replaces every part of the wheel state except title and dates, which only the activity
        // list sets.
        crystalDrawInfo.onceCrystalConsume = data.onceCrystalConsume;
        crystalDrawInfo.tenCrystalConsume = data.tenCrystalConsume;
        crystalDrawInfo.freeDrawNum = data.freeNum;
        crystalDrawInfo.pond = data.pond;
        crystalDrawInfo.lastWinner = data.lastWinner;
        crystalDrawInfo.fullPondGrid = data.fullPondGrid;
        crystalDrawInfo.drawItemList = data.grids.ConvertAll(g => new DrawItemInfo(g));
        crystalDrawInfo.awardedList = data.awardedList;
    }

    private void S0caf_CrystalDrawPond(NetworkPacket _msg)
    {
        c2g.S_CrystalDrawPond.data data = _msg.GetPacketData<c2g.S_CrystalDrawPond.data>();
        // Only the pond and last winner change here; the grid and costs keep their values from the
        // part info reply.
        crystalDrawInfo.pond = data.pond;
        crystalDrawInfo.lastWinner = data.lastWinner;
    }
    #endregion

    #region 限时占卜
    private void S0c1a_TimeDivinationInfo(NetworkPacket _msg)
    {
        c2g.S_TimeDivinationInfo.data data = _msg.GetPacketData<c2g.S_TimeDivinationInfo.data>();
        timeDivineInfo = data.info;
        divineScore = data.score;
        // Stored as an absolute time: if Now is 10:00:00 and freeTryRemain is 300, the free try is
        // due at 10:05:00. A value of 0 makes it due at once.
        nextFreeTryTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.freeTryRemain);
        // Cleared first so ranges from an earlier reply do not mix with the new ones.
        divineRewards.Clear();
        foreach (core.RankReward.data reward in data.rankRewards)
        {
            RankRewardInfo info = new RankRewardInfo();
            info.beginRank = reward.beginRank;
            info.endRank = reward.endRank;
            info.rewardList = reward.prizes.ConvertAll(ToReward);
            divineRewards.Add(info);
        }
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    private void S0c1b_QueryTimeDivinationRank(NetworkPacket _msg)
    {
        c2g.S_QueryTimeDivinationRank.data data = _msg.GetPacketData<c2g.S_QueryTimeDivinationRank.data>();
        // The score is also set by the info reply, so whichever of the two replies arrived last
        // decides it.
        divineScore = data.score;
        divineRank = data.rank;
        divineRankList = data.rankList;
    }
    #endregion

    /// <summary>
    /// The VIP reward activity's welfare gifts, which its rule window lists by level.
    /// </summary>
    private void S0c46_VipWelfareAwards(NetworkPacket _msg)
    {
        c2g.S_VipWelfareAwards.data data = _msg.GetPacketData<c2g.S_VipWelfareAwards.data>();
        // Cleared so gifts missing from the new reply disappear.
        welfareAwards.Clear();
        foreach (c2g.S_VipWelfareAwards.Award award in data.awards)
        {
            VipGiftInfo gift = new VipGiftInfo();
            gift.rewardID = award.rewardID;
            gift.rwdItemList = award.prizes.ConvertAll(ToReward);
            welfareAwards[award.rewardID] = gift;
        }
    }

    #region 充值抽奖
    private void S0c33_RechargeLotteryPanel(NetworkPacket _msg)
    {
        c2g.S_RechargeLotteryPanel.data data = _msg.GetPacketData<c2g.S_RechargeLotteryPanel.data>();
        // The panel reply replaces both the info and the grid list.
        rechargeDrawInfo = data.info;
        rechargeDrawList = data.grids.ConvertAll(g => new DrawItemInfo(g));
    }

    private void S0c35_UpdateRechargeLottery(NetworkPacket _msg)
    {
        // Only the info changes here. The grid list stays until the next list update or panel
        // reply.
        rechargeDrawInfo = _msg.GetPacketData<c2g.S_UpdateRechargeLottery.data>().info;
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    private void S0c36_UpdateRechargeLotteryList(NetworkPacket _msg)
    {
        rechargeDrawList = _msg.GetPacketData<c2g.S_UpdateRechargeLotteryList.data>().grids.ConvertAll(g => new DrawItemInfo(g));
    }
    #endregion

    #region 寻宝, 命运召唤, 梦幻礼包
    private void S0c97_SubmitTreasureHunt(NetworkPacket _msg)
    {
        c2g.S_SubmitTreasureHunt.data data = _msg.GetPacketData<c2g.S_SubmitTreasureHunt.data>();
        // A failed hunt leaves the free count unchanged.
        if (data.ret == core.ProtoEnum.GeneralErrorResult.GeneralOK)
            treasurePanelInfo.freeNum = data.freeNum;
    }

    private void S0cb0_FateDrawInfo(NetworkPacket _msg)
    {
        remainDrawNum = _msg.GetPacketData<c2g.S_FateDrawInfo.data>().remainDrawNum;
    }

    /// <summary>
    /// A gift not seen before marks the dream gift tab until the tab is opened.
    /// </summary>
    private void S0cfb_DreamGiftPanel(NetworkPacket _msg)
    {
        c2g.S_DreamGiftPanel.data data = _msg.GetPacketData<c2g.S_DreamGiftPanel.data>();
        // The list is replaced as a whole, which drops gifts no longer on sale.
        dreamGiftList = data.gifts.ConvertAll(g => new DreamGiftInfo(g));
        // Exists stops at the first unseen gift. An empty list adds nothing and leaves any record
        // already set. This handler only adds the record; it is removed through DelActivityRecord.
        if (dreamGiftList.Exists(g => !seenDreamGifts.Contains(g.aId)))
            activityRecords.Add((byte)DaysType.Gift);
        WinMsg.SendMsg(WinMsgType.ACT_UPDATE_BUBBLE);
    }

    /// <summary>
    /// The server's answer to a dream gift purchase: the gift as it stands now (its bought count
    /// changes only when the store was paid).
    /// </summary>
    private void S0cfc_DGRequestBuyCrystal(NetworkPacket _msg)
    {
        c2g.S_DGRequestBuyCrystal.data data = _msg.GetPacketData<c2g.S_DGRequestBuyCrystal.data>();
        // On failure, the result name is shown and the stored gift stays as it was.
        if (data.ret != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.ret.ToString());
            return;
        }
        DreamGiftInfo gift = new DreamGiftInfo(data.gift);
        // The gift with the same aId is replaced in place. A gift not in the list is not added,
        // but it is still sent to listeners below.
        int index = dreamGiftList.FindIndex(g => g.aId == gift.aId);
        if (index >= 0)
            dreamGiftList[index] = gift;
        WinMsg.SendMsg((WinMsgType)EWindowMsgType.UpdateDreamGift, gift);
    }
    #endregion
}
