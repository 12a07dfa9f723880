/*
 * Drives the resource bar that stays on top of other windows: strength, gold, crystal, experience
 * progress, VIP level, portrait, mail count, chat red dot and buff list, plus a back button for
 * secondary screens. Between OnPreOpen and OnPreClose it listens for network notices, window
 * messages and PlayerInforMgr events, and most of them lead to RefreshView, which rereads every
 * value from the PlayerInforMgr singleton rather than from the packet. SwitchWindow sets
 * currentType, relabels and rewires the back button, then ShowCurrentGroup shows either the main
 * container or the back container. VIPGroup and ResourceUIButton are small UIGroup wrappers that
 * find their child controls by name under a parent GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerResourceBarWindow : BaseWindowWrapper<PlayerResourceBarWindow>
{
    /// <summary>
    /// Maps each toggle state to extra objects; ShowCurrentGroup turns on only the list whose key
    /// equals currentType and turns off every other list.
    /// </summary>
    Dictionary<ToggleWindow, List<GameObject>> viewGroupList = new Dictionary<ToggleWindow, List<GameObject>>();

    /// <summary>
    /// SwitchWindow assigns this just before ShowCurrentGroup reads it, so the shown container
    /// always matches the last requested state.
    /// </summary>
    public ToggleWindow currentType;

    /// <summary>
    /// The main-container buttons have twins in the back container (otherStrength, otherGold,
    /// otherCystal); RefreshView writes the same text to both, so whichever container is shown is
    /// current.
    /// </summary>
    ResourceUIButton mainStrength;
    ResourceUIButton mainGold;
    ResourceUIButton mainCystal;
    /// <summary>
    /// Built here, but SetVipGroup needs InitGroup to have filled its label and sprite first.
    /// </summary>
    VIPGroup vipGroup = new VIPGroup();
    UIProgressBarEx exp;
    UILabelEx percent;
    UIPlayerGroup playerGroup = new UIPlayerGroup();
    UILabelEx mailTag;
    UIButton mail;
    UIButton chat;
    UIEventTrigger portraitEvent;

    GameObject containerMain;

    UITable buffTable;
    GameObject buffPrefab;
    /// <summary>
    /// Pool of buff rows; S01cc_GetAdditionBuffList grows it when needed and never shrinks it, so
    /// rows beyond the current buff count are hidden instead of destroyed.
    /// </summary>
    List<BuffGroup> buffList = new List<BuffGroup>();

    ResourceUIButton otherStrength;
    ResourceUIButton otherGold;
    ResourceUIButton otherCystal;
    GameObject containerBack;
    UIButtonEx levelBack;
    UILabelEx scenTitle;
    UILabel chatButtonRedLabel;

    /// <summary>
    /// Gives other code the gold button in the main container.
    /// </summary>
    public ResourceUIButton MainGold
    {
        get { return mainGold; }
    }

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
    }

    /// <summary>
    /// Needs _objs[0] to be a RefScene: an empty array throws IndexOutOfRangeException and any
    /// other type throws InvalidCastException. The back button takes the scene name, and the title
    /// takes the section and is shown.
    /// </summary>
    void OnLevelName(params object[] _objs)
    {
        RefScene _config = (RefScene)_objs[0];
        levelBack.content.text = _config.GetName();
        scenTitle.text = _config.GetSection();
        scenTitle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds each displayed value from PlayerInforMgr and the config tables, with no cached state,
    /// so any handler can call it repeatedly and get the same result for the same data.
    /// </summary>
    protected void RefreshView()
    {
        // Strength colour: above the maximum gives green, zero or below gives red, anything else
        // gives white. Because the first test is strictly greater, a value equal to the maximum
        // stays white.
        string sTagColor = string.Empty;
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.activity > PluginSingleton<PlayerInforMgr>.Instance.GetMaxActivity())
        {
            sTagColor = "[00FF00]";
        }
        else if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.activity <= 0)
        {
            sTagColor = "[FF0000]";
        }
        else
        {
            sTagColor = "[FFFFFF]";
        }
        // "[-]" ends the colour, so only the current value is tinted. For example activity 30 with
        // maximum 120 gives "[FFFFFF]30[-]/120", and activity 130 gives "[00FF00]130[-]/120".
        string strengthTxt = string.Format("{0}{1}[-]/{2}", sTagColor, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.activity, PluginSingleton<PlayerInforMgr>.Instance.GetMaxActivity());

        mainStrength.value.SetText(strengthTxt);
        otherStrength.value.SetText(strengthTxt);
        mainGold.value.SetText(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.money);
        otherGold.value.SetText(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.money);
        mainCystal.value.SetText(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal);
        otherCystal.value.SetText(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal);
        // Both operands are cast to float so the division is not integer division. For example exp
        // 250 with an upgrade requirement of 1000 gives 0.25, and the "{0:P0}" format shows that
        // as about 25%. An upgrade requirement of 0 yields Infinity or NaN rather than an
        // exception.
        float exp_per = (float)PluginSingleton<PlayerInforMgr>.Instance.playerInfo.exp / (float)RefTeamexp.GetUpgradeExp(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);
        exp.value = exp_per;
        percent.text = string.Format("{0:P0}", exp_per);
        vipGroup.SetVipGroup(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
        playerGroup.SetGroupValue(PluginSingleton<PlayerInforMgr>.Instance.playerInfo);
        // The click callback is set again on every refresh.
        playerGroup.SetOnClickCall(DefaultOpen.OpenPlayerWindow);
        SetPortrait();
        // The mail badge count comes from MailMgr, so a mail-count message only needs to trigger
        // this refresh.
        SetTag(TagType.mail, Singleton<MailMgr>.Instance.GetRemainMail());
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Every registration here is undone in OnPreClose with the same command pair and the same
        // method; a registration added here without its matching removal there would stay attached
        // after the window closes.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_MONEY_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_MoneyValue, RefreshPlayerMoneyChange);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_LEVEL_EXP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_LevelExpValue, RefreshPlayerLevelExpChange);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_STRENGTH_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_StrengthValue, RefreshPlayerActivityChange);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_VIP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_VIPValue, OnPlayerVipChange);        
        // Social notices and guide pop-tips share OnChatNotify, which ignores the packet and only
        // recomputes the chat red dot.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.SOCIAL_S2C, (int)ProtocolManage.COMMAND_Social.COMMAND_SOCIAL_DENOTICE, OnChatNotify);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.GUIDE_S2C, (int)ProtocolManage.COMMAND_Guide.COMMAND_Guide_PopTipMessage, OnChatNotify);
        // Buff list updates rebuild the buff rows from PlayerInforMgr.buffList and do not go
        // through RefreshView.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.PLAYER_S2C, (int)ProtocolManage.COMMAND_PlayerService.COMMAND_PLAYER_Not_GetAdditionBuffList, S01cc_GetAdditionBuffList);
        WinMsg.RegisterMsg(WinMsgType.UPDATE_MAIL_COUNT, OnUpdateMailCount);
        WinMsg.RegisterMsg(WinMsgType.UPDATE_WINDOW_OPEN, OnWindowOpen);
		WinMsg.RegisterMsg (WinMsgType.OPEN_HALLOWNODE_WINDOW, OnOpenHallowNodeWindow);

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ProtocolManage.COMMAND.SETTING_FUNCTION_S2C, (int)ProtocolManage.COMMAND_Setting_Function.COMMAND_Setting_Function_ChangePlayerIcon, ChangePlayerIconBorder);
        // The C# event subscriptions are removed with -= in OnPreClose using the same method
        // groups.
        PluginSingleton<PlayerInforMgr>.Instance.changePlayerNameEvent += OnPlayerChangeNameEvent;
        PluginSingleton<PlayerInforMgr>.Instance.changePlayerIconEvent += OnChangePlayerIconEvent;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // OnChatNotify never reads its packet, so null is accepted; calling it here sets the red
        // dot's first state before any notice arrives, and RefreshView then fills every value.
        OnChatNotify(null);      
        RefreshView();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_MONEY_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_MoneyValue, RefreshPlayerMoneyChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_LEVEL_EXP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_LevelExpValue, RefreshPlayerLevelExpChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_STRENGTH_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_StrengthValue, RefreshPlayerActivityChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_VIP_S2C, (int)ProtocolManage.COMMAND_PlayerInfo.COMMAND_PlayerInfo_Not_VIPValue, OnPlayerVipChange);        
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.SOCIAL_S2C, (int)ProtocolManage.COMMAND_Social.COMMAND_SOCIAL_DENOTICE, OnChatNotify);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.GUIDE_S2C, (int)ProtocolManage.COMMAND_Guide.COMMAND_Guide_PopTipMessage, OnChatNotify);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.PLAYER_S2C, (int)ProtocolManage.COMMAND_PlayerService.COMMAND_PLAYER_Not_GetAdditionBuffList, S01cc_GetAdditionBuffList);
        WinMsg.UnregisterMsg(WinMsgType.UPDATE_MAIL_COUNT, OnUpdateMailCount);
        WinMsg.UnregisterMsg(WinMsgType.UPDATE_WINDOW_OPEN, OnWindowOpen);
		WinMsg.UnregisterMsg (WinMsgType.OPEN_HALLOWNODE_WINDOW, OnOpenHallowNodeWindow);
        PluginSingleton<PlayerInforMgr>.Instance.changePlayerNameEvent -= OnPlayerChangeNameEvent;
        PluginSingleton<PlayerInforMgr>.Instance.changePlayerIconEvent -= OnChangePlayerIconEvent;
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ProtocolManage.COMMAND.SETTING_FUNCTION_S2C, (int)ProtocolManage.COMMAND_Setting_Function.COMMAND_Setting_Function_ChangePlayerIcon, ChangePlayerIconBorder);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Anchors the shared tooltip at mainGold's background with a bottom pivot and adds
    /// UpdateStrengthTips to the label's update callbacks so the recovery text stays current.
    /// CloseStrengthTips must follow to remove that callback again.
    /// </summary>
    void OpenStrengthTips()
    {
        Singleton<FontToolTips>.Instance.ShowTips(mainGold.bg.gameObject, UIWidget.Pivot.Bottom);
        EventDelegate.Add(Singleton<FontToolTips>.Instance.tipsLabel.UpdateCallBack, UpdateStrengthTips);
    }

    void UpdateStrengthTips()
    {
        // Runs on each label update callback, so the recovery tip text is recomputed while the
        // tooltip is shown.
        Singleton<FontToolTips>.Instance.tipsLabel.text = PluginSingleton<DailyRefreshValueMgr>.Instance.powerRecoverRefreshInfo.GetRecoverTips();
    }

    void CloseStrengthTips()
    {
        // A null target hides the tooltip. Removing the same method reverses the EventDelegate.Add
        // in OpenStrengthTips.
        Singleton<FontToolTips>.Instance.ShowTips(null, UIWidget.Pivot.Bottom);
        EventDelegate.Remove(Singleton<FontToolTips>.Instance.tipsLabel.UpdateCallBack, UpdateStrengthTips);
    }

    void OnAddStrengthEvent()
    {
        ProcessAddEvent(DailyRefresh_ValueType.RT_Strength);
    }

    public void OpenGoldTreeWindow()
    {
        DefaultOpen.OpenBuyGoldWindow();
    }

    void OnAddCystalEvent()
    {
        DefaultOpen.OpenRechargeWindow();
    }

    /// <summary>
    /// Handles only strength and gold-launch; any other DailyRefresh_ValueType does nothing.
    /// </summary>
    void ProcessAddEvent(DailyRefresh_ValueType _type)
    {
        switch (_type)
        {
            case DailyRefresh_ValueType.RT_Strength:
                DefaultOpen.PopToBuyActivity();
                break;
            case DailyRefresh_ValueType.RT_GoldLaunch:
                DefaultOpen.PopToBuyGold();
                break;
        }
    }

    /// <summary>
    /// The main and back containers are never both active. _showCurrency only affects the back
    /// container's three buttons and is ignored in Main mode, where those buttons sit in the hidden
    /// container.
    /// </summary>
    void ShowCurrentGroup(bool _showCurrency = true)
    {
        containerBack.SetActive(currentType != ToggleWindow.Main);
        containerMain.SetActive(currentType == ToggleWindow.Main);

        if (currentType != ToggleWindow.Main)
        {
            otherStrength.SetActive(_showCurrency);
            otherGold.SetActive(_showCurrency);
            otherCystal.SetActive(_showCurrency);
        }

        foreach (var item in viewGroupList.Keys)
        {
            List<GameObject> _viewList = viewGroupList[item];
            bool _isShow = item == currentType;
            for (int i = 0; i < _viewList.Count; i++)
            {
                _viewList[i].SetActive(_isShow);
            }
        }
    }

    /// <summary>
    /// These four handlers ignore the packet payload and redraw the whole bar from PlayerInforMgr.
    /// </summary>
    protected void RefreshPlayerLevelExpChange(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshView();
    }

    protected void RefreshPlayerMoneyChange(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshView();
    }

    protected void RefreshPlayerActivityChange(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshView();
    }

    void OnPlayerVipChange(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshView();
    }

    void OnUpdateMailCount(params object[] _objs)
    {
        RefreshView();
    }

    public void SetPortrait()
    {
        // An iconId of 0 leaves whatever sprite the portrait already shows.
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.iconId == 0)
        {
            return;
        }
        RefIcon.SetSprite(playerGroup.icon, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.iconId);
    }

    public void SetTag(TagType _type, int _cnt)
    {
        // Only one character fits the badge, so counts above 9 show "N". For example 3 shows "3",
        // 12 shows "N", and 0 or a negative count hides the tag (its text is still set).
        string label = _cnt > 9 ? "N" : _cnt.ToString();
        bool active = _cnt > 0;
        switch (_type)
        {
            case TagType.mail:
                mailTag.SetActive(active);
                mailTag.text = label;
                break;
        }
    }

    /// <summary>
    /// For each state the back label is taken from a GameMessage.GetLang key, and EventDelegate.Set
    /// replaces any earlier click handler with that screen's return method, so only one return
    /// target is wired at a time. Main and InitBuy leave the back button as it was, as does any
    /// value not listed. showCurrency becomes false for screens that hide the currency buttons.
    /// </summary>
    public void SwitchWindow(ToggleWindow _type)
    {
        bool showCurrency = true;
        switch (_type)
        {
            case ToggleWindow.Main:          
                break;
            case ToggleWindow.InitBuy:
                break;
            case ToggleWindow.LevelList:
                levelBack.content.text = GameMessage.GetLang("BackButton_LevelSelect");
                EventDelegate.Set(levelBack.onClick, RiskLevelsWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.LevelInfo:
                levelBack.content.text = GameMessage.GetLang("BackButton_LevelInfo");
                EventDelegate.Set(levelBack.onClick, LevelInfoWindow.instance.OnReturn);
                break;
            case ToggleWindow.PlayerPVP:
                levelBack.content.text = GameMessage.GetLang("BackButton_Arena");
                EventDelegate.Set(levelBack.onClick, ArenaPrepareWindow.instance.OnReturn);
                break;
            case ToggleWindow.Plant:
                levelBack.content.text = GameMessage.GetLang("BackButton_Divition");
                EventDelegate.Set(levelBack.onClick, DivinationWindow.instance.OnReturn);
                break;
            case ToggleWindow.Equip:
                levelBack.content.text = GameMessage.GetLang("BackButton_Equip");
                EventDelegate.Set(levelBack.onClick, EquipWindow.instance.OnReturn);
                break;
            case ToggleWindow.EquipInfo:
                levelBack.content.text = GameMessage.GetLang("BackButton_EquipDetiles");
                EventDelegate.Set(levelBack.onClick, EquipDetailWindow.instance.OnReturn);
                break;
            case ToggleWindow.Backup:
                levelBack.content.text = GameMessage.GetLang("BackButton_Upgrade");
                EventDelegate.Set(levelBack.onClick, UpgradeWindow.instance.OnReturn);
                break;
            case ToggleWindow.Shop:
                levelBack.content.text = GameMessage.GetLang("BackButton_Shop");
                EventDelegate.Set(levelBack.onClick, ShopMarketWindow.instance.OnReturn);                
                break;            
            case ToggleWindow.Boss:
                levelBack.content.text = GameMessage.GetLang("BackButton_Boss");
                EventDelegate.Set(levelBack.onClick, BossLevelWindow.instance.OnReturn);
                break;
            case ToggleWindow.BossLevel:
                levelBack.content.text = GameMessage.GetLang("BackButton_BossReady");
                EventDelegate.Set(levelBack.onClick, BossLevelInfoWindow.instance.OnReturn);
                break;
            case ToggleWindow.Activity:
                levelBack.content.text = GameMessage.GetLang("BackButton_Activity");
                EventDelegate.Set(levelBack.onClick, ActivityWindow.instance.OnReturn);
                break;
            case ToggleWindow.Pack:
                levelBack.content.text = GameMessage.GetLang("BackButton_Bag");
                EventDelegate.Set(levelBack.onClick, BagWindow.instance.OnReturn);
                break;
            case ToggleWindow.Friend:
                levelBack.content.text = GameMessage.GetLang("BackButton_Friend");
                EventDelegate.Set(levelBack.onClick, FriendsWindow.instance.OnReturn);
                break;
            case ToggleWindow.ClimbTower:
                levelBack.content.text = GameMessage.GetLang("BackButton_ClimbTower");
                EventDelegate.Set(levelBack.onClick, ClimbTowerInforWindow.instance.OnReturn);
                break;
            case ToggleWindow.Daily:
                levelBack.content.text = GameMessage.GetLang("BackButton_Tesk");
                EventDelegate.Set(levelBack.onClick, MissionAndAchieveWindow.instance.OnReturn);
                break;
            case ToggleWindow.Challenge:
                levelBack.content.text = GameMessage.GetLang("BackButton_Challenge");
                EventDelegate.Set(levelBack.onClick, ChallengeWindow.instance.OnReturn);
                break;
            case ToggleWindow.Trail:
                levelBack.content.text = GameMessage.GetLang("BackButton_Trail");
                EventDelegate.Set(levelBack.onClick, TrialSelectWindow.instance.OnReturn);
                break;
            case ToggleWindow.TrailReady:
                levelBack.content.text = GameMessage.GetLang("BackButton_TrailReady");
                EventDelegate.Set(levelBack.onClick, TrialReadyWindow.instance.OnReturn);
                break;
            case ToggleWindow.WorldBoss:
                levelBack.content.text = GameMessage.GetLang("BackButton_WorldBoss");
                EventDelegate.Set(levelBack.onClick, WorldBossWindow.instance.OnReturn);
                break;
            case ToggleWindow.Sign:
                levelBack.content.text = GameMessage.GetLang("BackButton_Sign");
                // Here the back button opens the main window directly instead of calling a
                // window's OnReturn.
                EventDelegate.Set(levelBack.onClick, DefaultOpen.OpenMainWindow);
                break;
            case ToggleWindow.Chat:
                levelBack.content.text = GameMessage.GetLang("BackButton_Chat");
                EventDelegate.Set(levelBack.onClick, ChatWindow.instance.OnReturn);
                break;
            case ToggleWindow.CardManual:
                levelBack.content.text = GameMessage.GetLang("BackButton_CardManual");
                EventDelegate.Set(levelBack.onClick, CardManualWindow.instance.OnReturn);
                break;
            case ToggleWindow.Recyle:
                levelBack.content.text = GameMessage.GetLang("BackButton_Recyle");
                EventDelegate.Set(levelBack.onClick, RecyleWindow.instance.OnReturn);
                break;
            case ToggleWindow.Element:
                levelBack.content.text = GameMessage.GetLang("BackButton_Element");
                EventDelegate.Set(levelBack.onClick, ElementSelectWindow.instance.OnReturn);
                break;
            case ToggleWindow.ElementLevelList:
                levelBack.content.text = GameMessage.GetLang("BackButton_ElementReady");
                EventDelegate.Set(levelBack.onClick, ElementWindow.instance.OnReturn);
                break;
            case ToggleWindow.SkyArena:
                levelBack.content.text = GameMessage.GetLang("BackButton_SkyArena");
                EventDelegate.Set(levelBack.onClick, SkyArenaWindow.instance.OnReturn);
                break;
			case ToggleWindow.GuildQuery:
				levelBack.content.text = GameMessage.GetLang("BackButton_Guild");
				EventDelegate.Set(levelBack.onClick, GuildQueryWindow.instance.OnReturn);
				break;
            case ToggleWindow.GuildInfo:
                levelBack.content.text = GameMessage.GetLang("BackButton_Guild");
                EventDelegate.Set(levelBack.onClick, GuildInfoWindow.instance.OnReturn);
                break;
            case ToggleWindow.PVPDivination:
                levelBack.content.text = GameMessage.GetLang("BackButton_MosterChou");
                EventDelegate.Set(levelBack.onClick, SpecialDivinationWindow.instance.OnReturn);
                break;
            case ToggleWindow.VipBuy:
                // This label is assigned as a literal string, without a GetLang lookup.
                levelBack.content.text = "$Win_Vip_Recharge";
                EventDelegate.Set(levelBack.onClick, ShopBuyCrystalWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.CheckOtherTeam:
                levelBack.content.text = GameMessage.GetLang("BackButton_CheckOtherTeam");
                EventDelegate.Set(levelBack.onClick, CheckOtherTeamWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.GuildLevel:
                levelBack.content.text = GameMessage.GetLang("BackButton_GuildLevel");
                EventDelegate.Set(levelBack.onClick, GuildLevelWindow.instance.OnReturn);
                break;
            case ToggleWindow.GuildStage:
                levelBack.content.text = GameMessage.GetLang("BackButton_GuildStage");
                EventDelegate.Set(levelBack.onClick, GuildStageWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.TDInfo:
                levelBack.content.text = GameMessage.GetLang("BackButton_TDInfoWindow");
                EventDelegate.Set(levelBack.onClick, TDInfoWindow.instance.OnReturn);
                break;
            case ToggleWindow.TDMapView:
                levelBack.content.text = GameMessage.GetLang("BackButton_TDMapView");
                EventDelegate.Set(levelBack.onClick, TDMapViewWindow.instance.OnReturn);
                break;
            case ToggleWindow.GuildWarPveResult:
                levelBack.content.text = GameMessage.GetLang("BackButton_GuildWar");
                EventDelegate.Set(levelBack.onClick, GuildWarWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.ArenaSelect:
                levelBack.content.text = GameMessage.GetLang("BackButton_Arena");
                EventDelegate.Set(levelBack.onClick, ArenaSelectWindow.instance.OnReturn);
                break;
            case ToggleWindow.LadderArena:
                levelBack.content.text = GameMessage.GetLang("BackButton_LadderArena");
                EventDelegate.Set(levelBack.onClick, TeamArenaWindow.instance.OnReturn);
                break;
            case ToggleWindow.ElementDivination:
                levelBack.content.text = GameMessage.GetLang("BackButton_ElementDivination");
                EventDelegate.Set(levelBack.onClick, SpecialDivinationElementWindow.instance.OnReturn);
                break;
            case ToggleWindow.HonorArena:
                levelBack.content.text = GameMessage.GetLang("BackButton_HonorView");
                EventDelegate.Set(levelBack.onClick, HonorArenaWindow.instance.OnReturn);
                break;
            case ToggleWindow.HonorArenaInvest:
                levelBack.content.text = GameMessage.GetLang("BackButton_HonorFinalView");
                EventDelegate.Set(levelBack.onClick, HonorArenaFinalWindow.instance.OnReturn);
                break;
            case ToggleWindow.GuildWarPvpResult:
                levelBack.content.text = GameMessage.GetLang("BackButton_GuildWarFinal");
                EventDelegate.Set(levelBack.onClick, GuildWarFinalWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.RichRisk:
                levelBack.content.text = GameMessage.GetLang("BackButton_RickRisk");
                EventDelegate.Set(levelBack.onClick, RichRiskWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.ClimbTowerJpWindow:
                levelBack.content.text = GameMessage.GetLang("BackButton_ThousandTowers");
                EventDelegate.Set(levelBack.onClick, ClimbTowerInforJpWindow.instance.OnReturn);
                break;
            case ToggleWindow.HonorArenaSelect:
                levelBack.content.text = GameMessage.GetLang("BackButton_HonorView");
                EventDelegate.Set(levelBack.onClick, HonorArenaSelectWindow.instance.OnReturn);
                break;            
            case ToggleWindow.Guardian:
                levelBack.content.text = GameMessage.GetLang("BackButton_RickRisk");
                EventDelegate.Set(levelBack.onClick, GuardianWindow.instance.OnReturn);
                showCurrency = false;
                break;     
            case ToggleWindow.SearchLevel:
                levelBack.content.text = GameMessage.GetLang("BackButton_Maze");
                EventDelegate.Set(levelBack.onClick, SearchLevelWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.SearchLevelReward:
                levelBack.content.text = GameMessage.GetLang("BackButton_UndergroundPalace");
                EventDelegate.Set(levelBack.onClick, SearchLevelRewardWindow.instance.OnReturn);
                showCurrency = false;
                break;
            // No label is set here; OnOpenHallowNodeWindow fills the back label from the camp type
            // when that message arrives.
            case ToggleWindow.UpgradeHallowsNode:
                EventDelegate.Set(levelBack.onClick, UpgradeHallowsNodeWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.MineSelectWindow:
                levelBack.content.text = GameMessage.GetLang("BackButton_AdventureMineSelect");
                EventDelegate.Set(levelBack.onClick, MineSelectWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.MineWindow:
                levelBack.content.text = GameMessage.GetLang("BackButton_AdventureMine");
                EventDelegate.Set(levelBack.onClick, MineWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.BalanceArena:
                levelBack.content.text = GameMessage.GetLang("BackButton_BalanceArena");
                EventDelegate.Set(levelBack.onClick, BalanceArenaWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.GodTowerWindow:
                levelBack.content.text = GameMessage.GetLang("BackButton_UpRed");
                EventDelegate.Set(levelBack.onClick, UpRedWindow.instance.OnReturn);
                showCurrency = false;
                break;
            case ToggleWindow.BalanceOtherTeam:
                levelBack.content.text = GameMessage.GetLang("BackButton_CheckBalanceArenaOtherTeam");
                EventDelegate.Set(levelBack.onClick, BalanceArenaOtherTeamWindow.instance.OnReturn);
                showCurrency = false;
                break;
        }

        // Must come before ShowCurrentGroup, which reads currentType to pick the container and
        // view group.
        currentType = _type;
        ShowCurrentGroup(showCurrency);
    }

    #region scene title
    /// <summary>
    /// Shows the scene title with caller text, as OnLevelName does with a scene section.
    /// </summary>
    public void SetSceneTitle(string _txt)
    {
        scenTitle.text = _txt;
        scenTitle.SetActive(true);
    }

    #endregion
    /// <summary>
    /// Name and icon change events ignore their arguments and redraw everything.
    /// </summary>
    void OnPlayerChangeNameEvent(string _strName)
    {
        RefreshView();
    }

    void OnChangePlayerIconEvent(int _cardId)
    {
        RefreshView();
    }

    void ChangePlayerIconBorder(CrystalNetClient.NetworkPacket _msg)
    {
        // Only a NEW_INVASION result triggers a redraw; any other result value leaves the bar
        // unchanged.
        c2g.S_ChangePlayerIconBorder.data _data = _msg.GetPacketData<c2g.S_ChangePlayerIconBorder.data>();
        if (_data.ret == core.ProtoEnum.SettingResult.NEW_INVASION)
        {
            RefreshView();
        }
    }

    /// <summary>
    /// Checks run in order: if chat is not unlocked the dot is hidden; while delayed downloads are
    /// pending, or while the chat window is open, the dot is left as it is; otherwise it shows when
    /// ChatMgr reports at least one new message.
    /// </summary>
    void OnChatNotify(CrystalNetClient.NetworkPacket _msg)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Chat, false))
        {
            chatButtonRedLabel.gameObject.SetActive(false);
            return;
        }

        if (PluginSingleton<DownloadMgr>.Instance.delayDownLoadList.Count > 0)
            return;
        if (BaseWindowWrapper<ChatWindow>.instance.hasOpen)
            return;

        chatButtonRedLabel.gameObject.SetActive(Singleton<ChatMgr>.Instance.GetNewChatCount() > 0);
    }

    /// <summary>
    /// Reuses pooled rows by index. For example with 3 pooled rows and 5 buffs, two rows are
    /// created under buffTable from buffPrefab and all five are filled; if the list later drops to
    /// 2, rows 2 to 4 are hidden.
    /// </summary>
    void S01cc_GetAdditionBuffList(CrystalNetClient.NetworkPacket _msg)
    {
        for (int i = 0; i < PluginSingleton<PlayerInforMgr>.Instance.buffList.Count; i++)
        {
            if (i >= buffList.Count)
            {
                var item = new BuffGroup();
                item.InitGroup(NGUITools.AddChild(buffTable.gameObject, buffPrefab));
                buffList.Add(item);
            }
            buffList[i].SetGroupValue(PluginSingleton<PlayerInforMgr>.Instance.buffList[i]);
        }

        for (int i = PluginSingleton<PlayerInforMgr>.Instance.buffList.Count; i < buffList.Count; i++)
        {
            buffList[i].parent.SetActive(false);
        }

        // Re-lays out the table after rows are added or hidden so the visible rows stay packed.
        buffTable.Reposition();
    }

    /// <summary>
    /// _objs[0] must be a BaseWindow. Nothing changes while delayed downloads are pending; opening
    /// the chat window clears the red dot, which OnChatNotify then leaves alone while chat stays
    /// open.
    /// </summary>
    void OnWindowOpen(params object[] _objs)
    {
        var _win = (BaseWindow)_objs[0];

        if (PluginSingleton<DownloadMgr>.Instance.delayDownLoadList.Count > 0)
            return;

        if (_win == BaseWindowWrapper<ChatWindow>.instance)
        {
            chatButtonRedLabel.gameObject.SetActive(false);
        }
    }

    void OnOpenHallowNodeWindow(params object[] _objs)
    {
		// _objs[0] must be a boxed int: unboxing needs the exact type, so another numeric type
		// throws InvalidCastException. The enum member's name forms the language key
		// "HallowCampType_" plus that name.
		CampType campType = (CampType)((int)_objs [0]);
		levelBack.content.text = GameMessage.GetLang (string.Format ("HallowCampType_{0}", campType.ToString ()));
    }
}

/// <summary>
/// Shows the VIP level as a label on the parent object itself and a background sprite in its
/// "Spt_Bg" child.
/// </summary>
public class VIPGroup : UIGroup
{
    public UILabelEx lblVipLvl;
    public UISprite sptVipBg;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        lblVipLvl = _parent.GetComponent<UILabelEx>();
        sptVipBg = _parent.GetChildControl<UISprite>("Spt_Bg");
    }

    public void SetVipGroup(int _vipLevel)
    {
        // When openVipView is off, both the label and the sprite are given empty strings instead
        // of VIP icons.
        lblVipLvl.text = PluginSingleton<VersionMgr>.Instance.openVipView ? PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(_vipLevel) : string.Empty;
        RefIcon.SetSprite(sptVipBg, PluginSingleton<VersionMgr>.Instance.openVipView ? PluginSingleton<GeneralDefine>.Instance.GetVIPBgIcon(_vipLevel) : string.Empty);
    }

    public void Show(bool _show)
    {
        parent.SetActive(_show);
    }
}

/// <summary>
/// Wraps one currency widget: the value label "Lbl_Value", add button "Btn_Add" and background
/// "Spt_Bg" are found by child name.
/// </summary>
public class ResourceUIButton : UIGroup
{
    public UILabelEx value;
    public UIButton add;
    public UISprite bg;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        value = _parent.GetChildControl<UILabelEx>("Lbl_Value");
        // AddMissingComponent adds a UIEventTrigger to the parent when none exists and reuses it
        // when one does; the result goes into the inherited groupButton.
        groupButton = _parent.AddMissingComponent<UIEventTrigger>();
        add = _parent.GetChildControl<UIButton>("Btn_Add");
        bg = _parent.GetChildControl<UISprite>("Spt_Bg");
    }

    protected override void ClearGroup()
    {
        base.ClearGroup();
    }

    /// <summary>
    /// Toggles the whole widget through its parent GameObject; ShowCurrentGroup uses this for the
    /// back container's currency buttons.
    /// </summary>
    public void SetActive(bool active)
    {
        parent.SetActive(active);
    }
}
