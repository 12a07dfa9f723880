/*
 * Mirrors the signed-in player's values from server notices into playerInfo and a few side fields,
 * and answers the checks other code makes before spending. Init registers one handler per notice,
 * and Clear removes the same set and resets the state, so the two are called as a pair. Each
 * handler overwrites the fields its packet carries. Only the VIP rise, the icon change and the
 * name change reach further, through VIPUpWindow or the two events.
 */
using System;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;
using config;

/// <summary>
/// The signed-in player's own state: playerInfo (from the role list and the player notices), VIP
/// progress and gifts, the addition buffs, the last team level-up. Its handlers are registered in
/// Init before any window registers the same notices, so windows read the updated values.
/// </summary>
public class PlayerInforMgr : PluginSingleton<PlayerInforMgr>
{
    public PlayerInfo playerInfo = new PlayerInfo();
    public int selectServer;
    public string accountMSG = string.Empty;
    /// <summary>
    /// The team picked and the name typed at character creation (0 and "" for an existing role).
    /// </summary>
    public int creatSelectId;
    public string creatName = string.Empty;
    public string facebookBindInfo;
    public bool isCheckBindStatue;
    /// <summary>
    /// VIP experience as last sent with a VIP level change or a VIP info update.
    /// </summary>
    public int vipExp;
    /// <summary>
    /// By VIP level: whether that level's private gift is bought.
    /// </summary>
    public Dictionary<int, bool> vipGiftState = new Dictionary<int, bool>();
    /// <summary>
    /// Addition buff ids, replaced whole by each buff list notice and emptied by Clear.
    /// </summary>
    public List<int> buffList = new List<int>();
    /// <summary>
    /// The last team level change, and whether the level-up window has yet to show it.
    /// </summary>
    public S_TeamLevelChange.data upgradeData;
    public bool levelChange;

    /// <summary>
    /// Raised only after a successful rename, with the new name already stored in playerInfo.
    /// </summary>
    public event Action<string> changePlayerNameEvent;
    /// <summary>
    /// Raised only when an icon notice carries a non-zero icon id; border changes raise nothing.
    /// </summary>
    public event Action<int> changePlayerIconEvent;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_MONEY_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_MoneyValue, OnMoneyChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_LEVEL_EXP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_LevelExpValue, OnLevelExpChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_STRENGTH_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_StrengthValue, OnActivityChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_ChangeVipLevel, OnVipChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_UpdateVIPInfo, OnUpdateVipInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_BuyVipPrivateGift, OnBuyVipGift, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 16, OnSkillPointChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 37, OnTeamLevelChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_S2C, (int)ProtocolManage.COMMAND_PlayerService.COMMAND_PLAYER_Not_GetAdditionBuffList, OnAdditionBuffList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.SETTING_FUNCTION_S2C, (int)ProtocolManage.COMMAND_Setting_Function.COMMAND_Setting_Function_ChangePlayerIcon, OnChangeIconBorder, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 8, OnChangeName, true);
    }

    public void Clear()
    {
        // Every handler Init registers is removed here with the same module and id, so the two
        // lists have to change together.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_MONEY_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_MoneyValue, OnMoneyChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_LEVEL_EXP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_LevelExpValue, OnLevelExpChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_STRENGTH_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_StrengthValue, OnActivityChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_ChangeVipLevel, OnVipChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_UpdateVIPInfo, OnUpdateVipInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ModuleType.CGPlayer, (int)CG_Player.ID.S_BuyVipPrivateGift, OnBuyVipGift);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 16, OnSkillPointChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 37, OnTeamLevelChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_S2C, (int)ProtocolManage.COMMAND_PlayerService.COMMAND_PLAYER_Not_GetAdditionBuffList, OnAdditionBuffList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.SETTING_FUNCTION_S2C, (int)ProtocolManage.COMMAND_Setting_Function.COMMAND_Setting_Function_ChangePlayerIcon, OnChangeIconBorder);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11, 8, OnChangeName);
        // The player state is reset, but selectServer, accountMSG, the creation fields and the
        // bind fields are left as they are.
        playerInfo = new PlayerInfo();
        vipExp = 0;
        vipGiftState.Clear();
        buffList.Clear();
        upgradeData = null;
        levelChange = false;
    }

    public void Send_RequireRoleList()
    {
        Session.session.Send(make_C0201_RequireRoleList.Make());
    }

    public void Send_QueryAdditionBuff()
    {
        Session.session.Send(make_C01cc_GetAdditionBuffList.Make());
    }

    public void Send_AccountMoveOut()
    {
        Session.session.Send(make_C022e_AccountMoveOut.Make());
    }

    public void Send_BuyActivity(int _times)
    {
        // _times is passed through as given; no crystal check is made here, unlike in DoSacrifice.
        Session.session.Send(make_C0214_BuyActivity.Make(_times));
    }

    public void Send_C022a_BuySkillPoint(int _times)
    {
        Session.session.Send(make_C022a_BuySkillPoint.Make(_times));
    }

    /// <summary>
    /// Buys gold once (the gold tree); the price is checked against the player's crystal first.
    /// </summary>
    public void DoSacrifice()
    {
        // Prices the next purchase: with BuyGoldTimes at 3, it asks the cost of the fourth single
        // purchase. If crystal is short, the check shows its tip and nothing is sent.
        int cost = RefSacrificeInfo.GetSacrificeTotalCost(PluginSingleton<ActivityMgr>.Instance.BuyGoldTimes + 1, 1);
        if (CheckConsumeCrystal(cost))
        {
            Session.session.Send(make_C0c10_DoSacrifice.Make(1));
        }
    }

    public RefVIP GetVipInfo()
    {
        return playerInfo.vipLevel;
    }

    public int GetMaxActivity()
    {
        // The row for the team level gives the stamina cap; a level with no row gives 0.
        RefTeamexp row = RefTeamexp.GetRefTeamexp(playerInfo.teamLevel);
        return row != null ? row.MaxEnergy : 0;
    }

    public int GetTotalBattleNumber()
    {
        // Same lookup as GetMaxActivity, giving 0 when the level has no row.
        RefTeamexp row = RefTeamexp.GetRefTeamexp(playerInfo.teamLevel);
        return row != null ? row.BattleNum : 0;
    }

    public int GetTotalLittleFriend()
    {
        return GetTotalLittleFriend(playerInfo.teamLevel);
    }

    /// <summary>
    /// The reserve places a team of the given level has.
    /// </summary>
    public static int GetTotalLittleFriend(int _teamLevel)
    {
        // Static, so any level can be asked about, not only the player's; gives 0 when the table
        // has no row for it.
        RefTeamexp row = RefTeamexp.GetRefTeamexp(_teamLevel);
        return row != null ? row.LittleFriendNum : 0;
    }

    /// <summary>
    /// Whether the player has count of the currency; if not and _showTip, says which one is short.
    /// </summary>
    public bool CheckCurrency(PrizeType _type, int _count, bool _showTip)
    {
        int have;
        string tip;
        switch (_type)
        {
            case PrizeType.Gold:
                have = playerInfo.money;
                tip = "GoldNotEnough";
                break;
            case PrizeType.Crystal:
                have = playerInfo.crystal;
                tip = "CrystalNotEnough";
                break;
            case PrizeType.ACTION:
                have = playerInfo.activity;
                tip = "ActivityNotEnough";
                break;
            case PrizeType.SkillPoint:
                have = playerInfo.skillPoint;
                tip = "SkillPointNotEnough";
                break;
            // Types not listed here are never checked and always pass.
            default:
                return true;
        }
        // Having exactly the amount is enough: 100 crystal passes a cost of 100, and 99 fails.
        if (have >= _count)
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage(tip);
        }
        return false;
    }

    /// <summary>
    /// Whether the player has the crystal a purchase costs; if not, says so.
    /// </summary>
    public bool CheckConsumeCrystal(int _count)
    {
        return CheckCurrency(PrizeType.Crystal, _count, true);
    }

    public bool ChcekConsumeLevel(int _level, bool _showTip)
    {
        // Same rule as the currency check: a team level equal to _level passes.
        if (playerInfo.teamLevel >= _level)
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage("NeedTeamLevel", _level);
        }
        return false;
    }

    public bool CheckConsumeVipLimit(int _vipLevel, bool _showTip)
    {
        // Compares against the level held in the RefVIP row that GetVipInfo also returns.
        if (playerInfo.vipLevel.VIPLevel >= _vipLevel)
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage("NeedVipLevel", _vipLevel);
        }
        return false;
    }

    /// <summary>
    /// Whether a private gift of a VIP level the player has reached is not bought yet.
    /// </summary>
    public bool CheckHasAnyFetch()
    {
        // Walks levels 1 up to the current VIP level, so VIP 0 never has a gift to fetch.
        for (int level = 1; level <= playerInfo.vipLevel.VIPLevel; level++)
        {
            bool bought;
            // A level with no entry counts as not bought: at VIP 3 with levels 1 and 2 bought,
            // level 3 makes this true.
            if (!vipGiftState.TryGetValue(level, out bought) || !bought)
            {
                return true;
            }
        }
        return false;
    }

    private void OnMoneyChange(NetworkPacket _msg)
    {
        // Money, crystal and platinum arrive together and are all overwritten.
        S_UpdateMoney.data data = _msg.GetPacketData<S_UpdateMoney.data>();
        playerInfo.money = data.money;
        playerInfo.crystal = data.crystal;
        playerInfo.platinum = data.platinum;
    }

    private void OnLevelExpChange(NetworkPacket _msg)
    {
        S_UpdateLevelExp.data data = _msg.GetPacketData<S_UpdateLevelExp.data>();
        // Level and exp are overwritten here without the level-up handling that OnTeamLevelChange
        // does.
        playerInfo.teamLevel = data.teamLevel;
        playerInfo.exp = data.exp;
    }

    private void OnActivityChange(NetworkPacket _msg)
    {
        S_UpdateStrength.data data = _msg.GetPacketData<S_UpdateStrength.data>();
        playerInfo.activity = data.activity;
        playerInfo.tdActivity = data.tdActivity;
    }

    private void OnSkillPointChange(NetworkPacket _msg)
    {
        S_UpdateSkillPoint.data data = _msg.GetPacketData<S_UpdateSkillPoint.data>();
        playerInfo.skillPoint = data.skillPoint;
    }

    /// <summary>
    /// A rise of the VIP level opens the VIP level-up window (VIPUpWindow).
    /// </summary>
    private void OnVipChange(NetworkPacket _msg)
    {
        S_ChangeVipLevel.data data = _msg.GetPacketData<S_ChangeVipLevel.data>();
        // The old level is read before SetVipLevel so that a rise can be told apart from an equal
        // or lower level, which only updates the values.
        int oldLevel = playerInfo.vipLevel.VIPLevel;
        playerInfo.SetVipLevel(data.vipLevel);
        vipExp = data.vipExp;
        if (playerInfo.vipLevel.VIPLevel > oldLevel)
        {
            BaseWindowWrapper<VIPUpWindow>.instance.DoOpen();
        }
    }

    private void OnUpdateVipInfo(NetworkPacket _msg)
    {
        S_UpdateVIPInfo.data data = _msg.GetPacketData<S_UpdateVIPInfo.data>();
        playerInfo.SetVipLevel(data.vipLevel);
        vipExp = data.vipExp;
        // Cleared and rebuilt over every level in RefVIP.vip, so each table level gets an entry,
        // and bought levels missing from the table are dropped.
        vipGiftState.Clear();
        foreach (int level in RefVIP.vip.Keys)
        {
            vipGiftState[level] = data.boughtGifts.Contains(level);
        }
    }

    private void OnBuyVipGift(NetworkPacket _msg)
    {
        S_BuyVipPrivateGift.data data = _msg.GetPacketData<S_BuyVipPrivateGift.data>();
        // A failed purchase leaves the gift state untouched.
        if (data.success)
        {
            vipGiftState[data.vipLevel] = true;
        }
    }

    /// <summary>
    /// Kept for the level-up window (opened by the main window on the same notice), and the
    /// features of the new level are marked ready.
    /// </summary>
    private void OnTeamLevelChange(NetworkPacket _msg)
    {
        // Kept for the level-up window; within this class, levelChange is set here and reset only
        // by Clear.
        upgradeData = _msg.GetPacketData<S_TeamLevelChange.data>();
        levelChange = true;
        playerInfo.teamLevel = upgradeData.lvl;
        playerInfo.exp = upgradeData.exp;
        playerInfo.activity = upgradeData.activity;
        // Called after playerInfo holds the new level, with the old and new levels from the
        // packet.
        PluginSingleton<UnlockFunctionMgr>.Instance.LevelUp(upgradeData.oldLvl, upgradeData.lvl);
    }

    private void OnAdditionBuffList(NetworkPacket _msg)
    {
        S_GetAdditionBuffList.data data = _msg.GetPacketData<S_GetAdditionBuffList.data>();
        // Replaced rather than merged, so a buff absent from the notice is gone.
        buffList.Clear();
        buffList.AddRange(data.buffIds);
    }

    private void OnChangeIconBorder(NetworkPacket _msg)
    {
        S_ChangePlayerIconBorder.data data = _msg.GetPacketData<S_ChangePlayerIconBorder.data>();
        // Only a reply whose result is NEW_INVASION is applied; any other result leaves the icon
        // and border as they were.
        if (data.ret != core.ProtoEnum.SettingResult.NEW_INVASION)
        {
            return;
        }
        // A zero id means that part is unchanged, so an icon-only or border-only change keeps the
        // other.
        if (data.iconId != 0)
        {
            playerInfo.iconId = data.iconId;
            if (changePlayerIconEvent != null)
            {
                changePlayerIconEvent(data.iconId);
            }
        }
        if (data.borderId != 0)
        {
            playerInfo.borderId = data.borderId;
        }
    }

    private void OnChangeName(NetworkPacket _msg)
    {
        S_ChangePlayerName.data data = _msg.GetPacketData<S_ChangePlayerName.data>();
        // A failed rename changes nothing and raises no event.
        if (data.success)
        {
            playerInfo.name = data.name;
            if (changePlayerNameEvent != null)
            {
                changePlayerNameEvent(data.name);
            }
        }
    }
}
