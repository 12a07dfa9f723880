/*
 * Builds and runs the activity window: a scrolling list of tab buttons, one per kind of activity,
 * where selecting a tab opens the sub-window named for that activity. Each TabGroup wraps one tab
 * cloned from a template; its RefreshTabView writes a sort key into the tab object's name and
 * fills its labels from ActivityMgr state. RefreshTabList decides which tabs are shown, rebuilds
 * tabList from the shown ones, sorts it by those names and reselects currentTab. Network handlers
 * and window messages, registered in OnPreOpen and removed in OnPreClose, call RefreshTabList
 * whenever activity data changes, so each registration there needs a matching removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using core;
using core.ProtoEnum;
/// <summary>
/// Tab fields are created with the window, but their UI is bound only in OnInitUIControlLogic, so
/// no TabGroup method may run before it.
/// </summary>
public class ActivityWindow : BaseWindowWrapper<ActivityWindow>
{
    /// <summary>
    /// Number of tabs that fit on one page of the list; used to size the up/down button step and to
    /// decide whether those buttons appear.
    /// </summary>
    private const int OnePageTitleNum = 4;
    public static int MAX_ITEM_NUM = 5;
    /// <summary>
    /// One tab button bound to a single eActivityType and the name of the sub-window it controls;
    /// it is owned by the window's static instance and reads that instance's fields.
    /// </summary>
    public class TabGroup : UIGroup
    {
        UILabelEx lblTimes;
        UILabelEx lblAcitveName;
        UILabelEx lblGbName;
        UILabelEx LblTag;
        UISprite sptIcon;
        eActivityType type;
        string controlUI;
        /// <summary>
        /// Sub-window fetched by name the first time this tab is switched on, then reused for every
        /// later open and close.
        /// </summary>
        BaseWindow window;
        public UIToggle toggle;
        /// <summary>
        /// Must be called once, with a fresh clone of the tab template as _parent, before Show,
        /// RefreshTabView or the toggle is used.
        /// </summary>
        public void Init(eActivityType _type, string _controlUI, GameObject _parent)
        {
            InitGroup(_parent);
            this.type = _type;
            this.controlUI = _controlUI;
            // lblTimes and LblTag both bind the same "Lbl_TimeTip" child, so SetTimesNum and
            // SetRedTagShow drive one label and whichever runs last decides its text and
            // visibility.
            this.lblTimes = _parent.GetChildControl<UILabelEx>("Lbl_TimeTip");
            this.lblAcitveName = _parent.GetChildControl<UILabelEx>("Checkmark/Lbl_NewName");
            this.lblGbName = _parent.GetChildControl<UILabelEx>("Background/Lbl_NewName");
            toggle = _parent.GetComponent<UIToggle>();
            this.sptIcon = _parent.GetChildControl<UISprite>("Spt_Icon");
            // Makes the checkmark change appear at once instead of fading.
            toggle.instantTween = true;
            LblTag = _parent.GetChildControl<UILabelEx>("Lbl_TimeTip");
            // Only these two types force both name labels active here; for other types the labels
            // keep whatever state the template gave them.
            if (type == eActivityType.ActFestival || type == eActivityType.ActLoginSevenDay)
            {
                NGUITools.SetActive(lblAcitveName.gameObject, true);
                NGUITools.SetActive(lblGbName.gameObject, true);
            }
            // Every value change, including ones set in code, calls OnToggleChanged, which is how
            // the sub-window opens and closes.
            EventDelegate.Add(toggle.onChange, OnToggleChanged);
        }

        /// <summary>
        /// Empties the count and name labels, then hides the shared tag label through
        /// SetRedTagShow.
        /// </summary>
        protected override void ClearGroup()
        {
            base.ClearGroup();
            lblTimes.text = string.Empty;
            lblAcitveName.text = string.Empty;
            SetRedTagShow(false);
        }

        /// <summary>
        /// Showing a tab also enrols it in the window's tabList; RefreshTabList clears that list
        /// first, so each shown tab is listed once per refresh.
        /// </summary>
        public void Show(bool _show)
        {
            parent.SetActive(_show);
            if (_show)
            {
                // A shown tab may not be switched off by clicking it again, so the radio group
                // always keeps one tab selected.
                toggle.optionCanBeNone = false;
                BaseWindowWrapper<ActivityWindow>.instance.tabList.Add(this);
            }
            else
            {
                // Allowing "none" first lets the toggle be switched off even when it is the
                // selected member of its group; setting the value then fires OnToggleChanged,
                // which closes the sub-window.
                toggle.optionCanBeNone = true;
                toggle.value = false;
                // Closes the sub-window directly too, covering the case where the toggle was
                // already off and no change event fired.
                if (window != null)
                    window.DoClose();
            }
        }
        /// <summary>
        /// Sets the icon, red tag, count and name labels and rewrites parent.name as the key that
        /// Sort orders tabs by.
        /// </summary>
        public void RefreshTabView()
        {
            // Hidden tabs are skipped, so they keep their previous name and labels; they are not
            // in tabList and take no part in sorting.
            if (!NGUITools.GetActive(parent))
                return;
            
            // Enum values below 39 use their own name as the icon key, while all others share the
            // "eAT_Unfixed" key; the key is resolved through RefGeneral with "Act_" plus the key
            // as the fallback.
            var iconName = (int) type < 39 ? type.ToString() : "eAT_Unfixed";
            RefIcon.SetSprite(sptIcon, RefGeneral.GetStringValue(iconName,  "Act_" + iconName));

            string actName = string.Empty;
            string textKey = string.Empty;
            // Default red-tag state from ActivityMgr; the two competition cases below replace it
            // with the window's own flags.
            SetRedTagShow(PluginSingleton<ActivityMgr>.Instance.CheckHasActivityTODO(type));
            LoginPrizeInfo.data prizeData = null;

            // Each case picks the display name and a key of the form prefix letter plus a
            // ten-digit zero-padded number; a title is looked up only when non-empty, so an empty
            // title leaves actName empty.
            switch (this.type)
            {
                case eActivityType.eAT_Signin:
                    textKey = string.Format("ActName_{0}", type.ToString());
                    actName = GameMessage.GetLang(textKey);
                    // Fixed key "b0000000001", so the sign-in tab lands among the "b" tabs, before
                    // any whose number is larger.
                    parent.name = "b" + 1.ToString("D10");
                    break;
                case eActivityType.eAT_SprintLv:
                    textKey = string.Format("ActName_{0}", type.ToString());
                    actName = GameMessage.GetLang(textKey);
                    // Fixed key "b0000000100", after the sign-in and fate-draw tabs'
                    // "b0000000001".
                    parent.name = "b" + 100.ToString("D10");
                    break;
                case eActivityType.eAT_SprintLevel:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.sprintLvInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.sprintLvInfo.title);
                    // Example: beginTime 1000000 gives 2147483647 - 1000000 = 2146483647, so the
                    // name is "a2146483647".
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.sprintLvInfo.beginTime).ToString("D10");    //冲级红利为从大到小，故用MaxValue - time
                    break;
                case eActivityType.eAT_CallFriend:
                    actName = GameMessage.GetLang("$Win_Activity_CallFriend");
                    // These cases build their number from the current clock rather than from
                    // activity data, so the key changes on every refresh.
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.eAT_ConsumeGift:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.consumeRwdInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.consumeRwdInfo.title);
                    // The count of rewards ready to claim goes into the shared time-tip label; 0
                    // hides it, 1 shows it with no text.
                    SetTimesNum(PluginSingleton<ActivityMgr>.Instance.GetConsuemeCanGetRwdNum());
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.consumeRwdInfo.beginDay).ToString("D10");
                    break;
                case eActivityType.eAT_Investment:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.investmentInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.investmentInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.investmentInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.eAT_RechargeGift:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.accumRechargeInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.accumRechargeInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.accumRechargeInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.eAT_ActRechargeGetCard:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.arGetCardInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.arGetCardInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.arGetCardInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.eAT_DailyRecharge:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.onceRechargeInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.onceRechargeInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.onceRechargeInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.eAT_RebateStore:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.rebateStoreInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.rebateStoreInfo.title);
                    // Here beginTime is a DateTime, so it is first turned into its UTC file-time
                    // count before the subtraction.
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.rebateStoreInfo.beginTime.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.eAT_TimeLimitDrawCard:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.timeDivineInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.timeDivineInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.timeDivineInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.ActRechargeLottery:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.ActConsumeLottery:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.consumeDrawInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.consumeDrawInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.consumeDrawInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.ActSevenDayEvent:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.serverSevenDayInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.serverSevenDayInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.serverSevenDayInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.eAT_LevelCompetition:
                    actName = GameMessage.GetLang("$Win_Act_LevelRank_Title");
                    // The level-rank red tag comes from the window flag set by
                    // OnCheckLvCompetition, not from ActivityMgr.
                    SetRedTagShow(BaseWindowWrapper<ActivityWindow>.instance.isLvRedPointShow);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.eAT_PowerCompetition:
                    actName = GameMessage.GetLang("$Win_Act_PowerRank_Title");
                    SetRedTagShow(BaseWindowWrapper<ActivityWindow>.instance.isPowerRedPointShow);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.eAT_PlayerReturn:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.playerReturnName))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.playerReturnName);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.eAT_FestivalCollect:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.fcPannelInfo.activityName))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.fcPannelInfo.activityName);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.fcPannelInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.FlameGoldRank:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.flameGoldInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.flameGoldInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.flameGoldInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.LimitGetActivity:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.limitGetInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.limitGetInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.limitGetInfo.beginTime.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.VipRewardActivity:
                    actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.vaInfo.title);
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.vaInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.vaInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.vaInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.FestivalCollectActivity:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.collectPanelInfo.activityName))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.collectPanelInfo.activityName);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.collectPanelInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.TreasureHunt:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.beginTime.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ActivateDraw:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.beginTime.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ExchangeActivity:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.exchangeActName))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.exchangeActName);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.Guess:
                    if (!string.IsNullOrEmpty(PluginSingleton<TreasureKingMgr>.Instance.titleName))
                        actName = GameMessage.GetLang(PluginSingleton<TreasureKingMgr>.Instance.titleName);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ActFateDraw:
                    textKey = string.Format("ActName_{0}", type.ToString());
                    actName = GameMessage.GetLang(textKey);
                    parent.name = "b" + 1.ToString("D10");
                    break;
                case eActivityType.eAT_GroupBuyActivity:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.limitGroupBuyInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.limitGroupBuyInfo.title);
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.limitGroupBuyInfo.beginTime.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ActWonderAct:
                    actName = GameMessage.GetLang("ActName_eAT_WonderfulAct");
                    // "a0000000000" is the smallest possible number after "a", so this tab sorts
                    // ahead of every other "a" tab.
                    parent.name = "a" + (0).ToString("D10");
                    break;
                case eActivityType.ActTower:
                    if (!string.IsNullOrEmpty(ActivityTowerMgr.Instance.towerInfo.title))
                        actName = GameMessage.GetLang(ActivityTowerMgr.Instance.towerInfo.title);
                    parent.name = "a" + (int.MaxValue - ActivityTowerMgr.Instance.towerInfo.beginTime).ToString("D10");
                    break;
                case eActivityType.ActLoginSevenDay:
                    // The two login-prize types set no name or key here; the prizeData block after
                    // the switch handles both.
                    prizeData = PluginSingleton<ActivityMgr>.Instance.sevenLoginData;
                    break;
                case eActivityType.ActFestival:
                    prizeData = PluginSingleton<ActivityMgr>.Instance.loginPrizes;
                    break;
                case eActivityType.ActAgate:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.agatePanel.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.agatePanel.title);
                    parent.name = "a" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ActSalt:
                    if (!string.IsNullOrEmpty(PluginSingleton<ActivityMgr>.Instance.saltEquipInfo.title))
                        actName = GameMessage.GetLang(PluginSingleton<ActivityMgr>.Instance.saltEquipInfo.title);
                    // Uses the prefix "0" instead of "a" or "b", which places this tab apart from
                    // both of those groups when names are compared.
                    parent.name = "0" + (int.MaxValue - DateTime.Now.ToFileTimeUtc()).ToString("D10");
                    break;
                case eActivityType.ActDailyRecharge:
                    textKey = string.Format("ActName_{0}", type.ToString());
                    actName = GameMessage.GetLang(textKey);
                    // The title comes from the fixed "ActName_" key, but the order key comes from
                    // drInfo's begin time.
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.drInfo.data.beginTime).ToString("D10");
                    break;
                case eActivityType.ThreeMatch:
                    actName = GameMessage.GetLang("threeMatchTitle");
                    break;
                case eActivityType.DreamGift:
                    actName = GameMessage.GetLang("DreamGiftActName");
                    // Uses the VIP reward activity's beginTime plus one, so its number is exactly
                    // one above the VIP tab's and it sorts just after it when no other tab falls
                    // between.
                    parent.name = "a" + (int.MaxValue - PluginSingleton<ActivityMgr>.Instance.vaInfo.beginTime + 1).ToString("D10");
                    break;
                default:
                    break;
            }

            // Seven-day login and festival tabs share this path: title from the prize data, a
            // claimable count, and a key from the prize id.
            if (prizeData != null)
            {
                if (!string.IsNullOrEmpty(prizeData.title))
                    actName = GameMessage.GetLang(prizeData.title);
                // Counts the entries of canPickUp equal to 1; e.g. {1,0,1} gives 2, shown as "2"
                // in the tip label.
                int canShowCount = 0;
                for (int i = 0; i < prizeData.canPickUp.Count; ++i)
                {
                    if (prizeData.canPickUp[i] == 1)
                        ++canShowCount;
                }
                SetTimesNum(canShowCount);
                // Example: id 3 gives "b" + 5 = "b0000000005"; the +2 keeps these keys above the
                // sign-in tab's fixed 1.
                parent.name = "b" + (prizeData.id + 2).ToString("D10");
            }
            //先按照开始时间排序，然后按照类型排序
            parent.name += type;

            lblAcitveName.text = actName;
            lblGbName.text = actName;
        }
        /// <summary>
        /// The label is visible for any count of 1 or more but shows digits only above 1: 0 hides
        /// it, 1 shows an empty marker, 4 shows "4".
        /// </summary>
        public void SetTimesNum(int _num)
        {
            NGUITools.SetActive(lblTimes.gameObject, _num >= 1);
            lblTimes.text = _num > 1 ? _num.ToString() : string.Empty;
        }
        /// <summary>
        /// Clears the shared tip label's text and only toggles its visibility, so calling it after
        /// SetTimesNum would erase the count.
        /// </summary>
        public void SetRedTagShow(bool _show)
        {
            LblTag.text = string.Empty;
            LblTag.gameObject.SetActive(_show);
        }
        /// <summary>
        /// Called by the toggle's change event and also directly from RefreshTabList, so opening
        /// must tolerate a window that is already open.
        /// </summary>
        public void OnToggleChanged()
        {
            if (toggle.value)
            {
                BaseWindowWrapper<ActivityWindow>.instance.currentTab = this;
                // Looks the sub-window up by controlUI only once; a later switch-on reuses the
                // cached reference.
                if (window == null)
                    window = WindowManager.Instance.GetWindow(controlUI);

                // Selecting a tab also records it as the window's currentTab, which RefreshTabList
                // and OnReturn read later.
                window.DoOpen();
            }
            else if (window != null)
            {
                window.DoClose();
            }
        }
        /// <summary>
        /// Plain string comparison of the key names built in RefreshTabView, with the type name
        /// appended to break ties between equal numbers.
        /// </summary>
        public static int Sort(TabGroup c1, TabGroup c2)
        {
            return string.Compare(c1.parent.name, c2.parent.name);
        }
    }
    /// <summary>
    /// Binds the list controls and creates one tab per activity type by cloning the template under
    /// the table; it runs before any open, so the tabs exist when RefreshTabList first runs.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        tabPanel = uiPrefab.GetChildControl<UIPanel>("UISv_ActivityList/Panel");
        // The table that lays out the tab clones; RefreshTabList repositions it and counts its
        // children for paging.
        tabTable = tabPanel.gameObject.GetComponentInChildrenFast<UITable>();
        subUIPanels.Add(tabPanel);

        // The template is static, so every window instance shares the same one.
        Tab_Template = uiPrefab.GetChildControl<Transform>("UISv_ActivityList/Tge_Tab_Template").gameObject;
        // The tabs are one radio group, as the prefab's template toggle is.
        Tab_Template.GetComponent<UIToggle>().group = 41;
        autoCenter = uiPrefab.GetChildControl<UICenterOnChild>("UISv_ActivityList/Panel");
        // Kept disabled so dragging does not snap the list; SetCurrentTab calls CenterOn itself
        // when a chosen tab is off-screen.
        autoCenter.enabled = false;
        // The group is set on the template before these clones are made, so every clone shares it;
        // each string is the sub-window that tab opens.
        sprintLevelTab.Init(eActivityType.eAT_SprintLevel, "ActivityQuickLevel", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        investmentTab.Init(eActivityType.eAT_Investment, "ActivityInvestment", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        consumeRwdTab.Init(eActivityType.eAT_ConsumeGift, "ActivityConsumeGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        callFriendTab.Init(eActivityType.eAT_CallFriend, "ActivityCallFriend", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        accRechargeTab.Init(eActivityType.eAT_RechargeGift, "ActivityRechargeGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        arGetCardTab.Init(eActivityType.eAT_ActRechargeGetCard, "ActivityRechargeGetCard", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        onceRechargeTab.Init(eActivityType.eAT_DailyRecharge, "ActivityDailyRecharge", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        rebateStoreTab.Init(eActivityType.eAT_RebateStore, "ActivityRebateStore", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        divinationTab.Init(eActivityType.eAT_TimeLimitDrawCard, "ActivityDivination", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        rechargeDrawTab.Init(eActivityType.ActRechargeLottery, "ActivityRechargeDraw", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        consumeDrawTab.Init(eActivityType.ActConsumeLottery, "ActivityConsumeDraw", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        newServerTab.Init(eActivityType.ActSevenDayEvent, "ActivityNewServer", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        levelCompetitionTab.Init(eActivityType.eAT_LevelCompetition, "ActivityLevelRank", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        powerCompetitionTab.Init(eActivityType.eAT_PowerCompetition, "ActivityPowerRank", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        playerReturnTab.Init(eActivityType.eAT_PlayerReturn, "ActivityPlayerReturn", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        festivalCollectTab.Init(eActivityType.eAT_FestivalCollect, "ActivityCollect", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        flameGoldRankTab.Init(eActivityType.FlameGoldRank, "ActivityFlameGold", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        limitGetTab.Init(eActivityType.LimitGetActivity, "ActivityLimitGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        vipAwardTab.Init(eActivityType.VipRewardActivity, "VipGiftRewardRuleWindow", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        collectRewardTab.Init(eActivityType.FestivalCollectActivity, "ActivityCollectGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        exchangeTab.Init(eActivityType.ExchangeActivity, "ActivityExchangeGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        treasureHunt.Init(eActivityType.TreasureHunt, "ActivitySearch", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        fateDrawTab.Init(eActivityType.ActFateDraw, "ActivityFate", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        crystalDraw.Init(eActivityType.ActivateDraw, "ActivityCrystalDraw", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        GroupBuyTab.Init(eActivityType.eAT_GroupBuyActivity, "ActivityLimitTuan", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        treasureKing.Init(eActivityType.Guess, "ActivityTreasure", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        wonderfulAct.Init(eActivityType.ActWonderAct, "ActivityNotice", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        dailyRecharge.Init(eActivityType.ActDailyRecharge, "ActivityRecharge", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        guardianThreeMatch.Init(eActivityType.ThreeMatch, "ThreeMatchWindow", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        dreamGiftTab.Init(eActivityType.DreamGift, "ActivityDreamGift", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        agateTab.Init(eActivityType.ActAgate, "ActivityBuy", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        SaltEquipTab.Init(eActivityType.ActSalt, "ActivityArmoryEn", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        // This type has no case in RefreshTabView's switch, so this tab gets no key or name there
        // beyond the appended type name.
        superSpecialDrawTab.Init(eActivityType.ActTimeLimitRewardDraw, "ActivityDivinationKoKr", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        activityTowerTab.Init(eActivityType.ActTower, "ActivityTower", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        signInTab.Init(eActivityType.eAT_Signin, "ActivitySingIn", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        sevenLoginTab.Init(eActivityType.ActLoginSevenDay, "ActivitySevenLogin", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        levelRewardTab.Init(eActivityType.eAT_SprintLv, "ActivityLevelReward", NGUITools.AddChild(tabTable.gameObject, Tab_Template));
        festivalTab.Init(eActivityType.ActFestival, "ActivityFestival", NGUITools.AddChild(tabTable.gameObject, Tab_Template));

        scrollBar = uiPrefab.GetChildControl<UIScrollBar>("UISv_ActivityList/ScrollBar");
        scrollView = uiPrefab.GetChildControl<UIScrollView>("UISv_ActivityList/Panel");
        btnNext = uiPrefab.GetChildControl<UIButton>("UISv_ActivityList/Btn_Down");
        btnPre = uiPrefab.GetChildControl<UIButton>("UISv_ActivityList/Btn_Up");
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Set(btnClose.onClick, OnReturn);
        EventDelegate.Set(btnNext.onClick, OnNextClick);
        EventDelegate.Set(btnPre.onClick, OnPreClick);
        EventDelegate.Set(scrollBar.onChange, OnScorllBarChange);
        // btnRule stays null unless the help option is on.
        if (VersionMgr.Instance.openhelp)
        {
            btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        }
    }
    UIButton btnClose;
    UIPanel tabPanel;
    UITable tabTable;
    UICenterOnChild autoCenter;
    /// <summary>
    /// The tab whose sub-window is open; may point to a hidden tab until RefreshTabList replaces it
    /// with the first listed tab.
    /// </summary>
    TabGroup currentTab;
    /// <summary>
    /// Handlers are registered before the two close-state requests are sent, so the replies reach
    /// OnCheckLvCompetition and OnCheckPowerCompetition.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        //handlers
        ProtolHandler.Instance.RegisterHandler(2, 112, OnRefreshRewardIcon);//immagicRewardHandler
        ProtolHandler.Instance.RegisterHandler(2, 113, OnRefreshRewardIcon);//conly
        ProtolHandler.Instance.RegisterHandler(2, 119, OnRefreshRewardIcon);//addrewardhander
        ProtolHandler.Instance.RegisterHandler(2, 120, OnRefreshRewardIcon);//rewardhandler
        ProtolHandler.Instance.RegisterHandler(10, 3, OnRefreshRewardIcon);//Discount
        ProtolHandler.Instance.RegisterHandler(12, 17, OnRefreshRewardIcon);//revolving01
        ProtolHandler.Instance.RegisterHandler(12, 18, OnRefreshRewardIcon);//requestjackpot
        ProtolHandler.Instance.RegisterHandler(12, 33, OnRefreshRewardIcon);//levelrewardrecived
        ProtolHandler.Instance.RegisterHandler(12, 35, OnRefreshRewardIcon);//cantakerewardrecevied
        ProtolHandler.Instance.RegisterHandler(12, 114, OnRefreshRewardIcon);//countdown03
        ProtolHandler.Instance.RegisterHandler(12, 115, OnRefreshRewardIcon);//conreceved01
        ProtolHandler.Instance.RegisterHandler(12, 173, OnRefreshRewardIcon);//receved03
        ProtolHandler.Instance.RegisterHandler(12, 176, OnRefreshRewardIcon);//specialrecord
        ProtolHandler.Instance.RegisterHandler(16, 100, OnCheckLvCompetition);//levelclose
        ProtolHandler.Instance.RegisterHandler(16, 116, OnCheckPowerCompetition);//powerclose
        WinMsg.RegisterMsg(WinMsgType.PLAYER_JOB_CHANGED, OnUpdateActivityCount);
        WinMsg.RegisterMsg(WinMsgType.ON_EXCHANGE_ACT_TAB_CHANGE, OnUpdateExchangeState);
        ActivityMgr.onActivityRedTagEvent += OnActivityRedTagEvent;
        // The replies set levelRankOver and powerRankOver; until then both stay true and the two
        // competition tabs remain hidden.
        PluginSingleton<ActivityMgr>.Instance.Send_LvCompetitionClose();
        PluginSingleton<ActivityMgr>.Instance.Send_PowerCompetitionClose();
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }
    /// <summary>
    /// Must remove exactly what OnPreOpen added, or later packets would still refresh a closed
    /// window.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();
        //handlers
        ProtolHandler.Instance.UnregisterHandler(2, 112, OnRefreshRewardIcon);//immagicRewardHandler
        ProtolHandler.Instance.UnregisterHandler(2, 113, OnRefreshRewardIcon);//conly
        ProtolHandler.Instance.UnregisterHandler(2, 119, OnRefreshRewardIcon);//addrewardhander
        ProtolHandler.Instance.UnregisterHandler(2, 120, OnRefreshRewardIcon);//rewardhandler
        ProtolHandler.Instance.UnregisterHandler(10, 3, OnRefreshRewardIcon);//Discount
        ProtolHandler.Instance.UnregisterHandler(12, 17, OnRefreshRewardIcon);//revolving01
        ProtolHandler.Instance.UnregisterHandler(12, 18, OnRefreshRewardIcon);//requestjackpot
        ProtolHandler.Instance.UnregisterHandler(12, 33, OnRefreshRewardIcon);//levelrewardrecived
        ProtolHandler.Instance.UnregisterHandler(12, 35, OnRefreshRewardIcon);//cantakerewardrecevied
        ProtolHandler.Instance.UnregisterHandler(12, 114, OnRefreshRewardIcon);//countdown03
        ProtolHandler.Instance.UnregisterHandler(12, 115, OnRefreshRewardIcon);//conreceved01
        ProtolHandler.Instance.UnregisterHandler(12, 173, OnRefreshRewardIcon);//receved03
        ProtolHandler.Instance.UnregisterHandler(12, 176, OnRefreshRewardIcon);//specialrecord
        ProtolHandler.Instance.UnregisterHandler(16, 100, OnCheckLvCompetition);//levelclose
        ProtolHandler.Instance.UnregisterHandler(16, 116, OnCheckPowerCompetition);//powerclose
        WinMsg.UnregisterMsg(WinMsgType.PLAYER_JOB_CHANGED, OnUpdateActivityCount);
        WinMsg.UnregisterMsg(WinMsgType.ON_EXCHANGE_ACT_TAB_CHANGE, OnUpdateExchangeState);
        ActivityMgr.onActivityRedTagEvent -= OnActivityRedTagEvent;
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }
    TabGroup sprintLevelTab = new TabGroup();
    TabGroup consumeRwdTab = new TabGroup();
    TabGroup investmentTab = new TabGroup();
    TabGroup callFriendTab = new TabGroup();
    TabGroup accRechargeTab = new TabGroup();
    TabGroup arGetCardTab = new TabGroup();
    TabGroup onceRechargeTab = new TabGroup();
    TabGroup rebateStoreTab = new TabGroup();
    TabGroup divinationTab = new TabGroup();
    TabGroup rechargeDrawTab = new TabGroup();
    TabGroup consumeDrawTab = new TabGroup();
    TabGroup newServerTab = new TabGroup();
    TabGroup levelCompetitionTab = new TabGroup();
    TabGroup powerCompetitionTab = new TabGroup();
    TabGroup playerReturnTab = new TabGroup();
    TabGroup festivalCollectTab = new TabGroup();
    TabGroup flameGoldRankTab = new TabGroup();
    TabGroup limitGetTab = new TabGroup();
    TabGroup vipAwardTab = new TabGroup();
    TabGroup collectRewardTab = new TabGroup();
    TabGroup exchangeTab = new TabGroup();
    TabGroup treasureHunt = new TabGroup();
    TabGroup fateDrawTab = new TabGroup();
    TabGroup crystalDraw = new TabGroup();
    TabGroup GroupBuyTab = new TabGroup();
    TabGroup treasureKing = new TabGroup();
    TabGroup wonderfulAct = new TabGroup();
    TabGroup dailyRecharge = new TabGroup();
    TabGroup guardianThreeMatch = new TabGroup();
    TabGroup dreamGiftTab = new TabGroup();
    TabGroup agateTab = new TabGroup();
    TabGroup SaltEquipTab = new TabGroup();
    TabGroup superSpecialDrawTab = new TabGroup();
    TabGroup activityTowerTab = new TabGroup();
    TabGroup signInTab = new TabGroup();
    TabGroup sevenLoginTab = new TabGroup();
    TabGroup levelRewardTab = new TabGroup();
    TabGroup festivalTab = new TabGroup();
    /// <summary>
    /// Shown tabs in sort order, rebuilt by each RefreshTabList through TabGroup.Show; tabList[0]
    /// is the default selection.
    /// </summary>
    List<TabGroup> tabList = new List<TabGroup>();
    /// <summary>
    /// Child count of the tab table after the last refresh; drives the arrow step size and arrow
    /// visibility.
    /// </summary>
    int totalTitleNum;

    /// <summary>
    /// Defaults of true keep the competition tabs hidden until the server reports they are running.
    /// </summary>
    private bool levelRankOver = true;
    public bool powerRankOver = true;
    /// <summary>
    /// Read by the level-competition tab's RefreshTabView to set its red tag.
    /// </summary>
    private bool isLvRedPointShow = false;
    public bool isPowerRedPointShow = false;
    public bool ActNoticeIsShowing;
    UIButton btnNext;
    UIButton btnPre;
    UIScrollBar scrollBar;
    UIScrollView scrollView;
    UIButton btnRule;

    /// <summary>
    /// Static template instance whose toggle group every tab clone inherits.
    /// </summary>
    static GameObject Tab_Template;

    protected override void OnOpen()
    {
        base.OnOpen();
        // Builds and selects the tab list before the notice check below, so the tab opened now is
        // the one RefreshTabList chose.
        RefreshTabList();
        PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.UT_Happy);//空点事件完成
        WinMsg.SendMsg(WinMsgType.ON_INTERACTION, new object[] { UnlockType.UT_Happy.ToString() });
        // These cases only set currentTab and touch no toggle, so the choice takes effect when the
        // next RefreshTabList or SetCurrentTab reads currentTab; other notice types leave it
        // unchanged.
        if (VersionMgr.Instance.enActNotice)
        {
            switch (BaseWindowWrapper<ActNoticeWindow>.instance.actNoticeWindowShowType)
            {
                case ActNoticeType.PerdayConsume:
                    this.currentTab = this.consumeRwdTab;
                    break;
                case ActNoticeType.AccumRecharge:
                    this.currentTab = this.accRechargeTab;
                    break;
                case ActNoticeType.OnceRecharge:
                    this.currentTab = this.onceRechargeTab;
                    break;
                case ActNoticeType.TimeLimitDrawCard:
                    this.currentTab = this.divinationTab;
                    break;
                case ActNoticeType.RechargeLottery:
                    this.currentTab = this.rechargeDrawTab;
                    break;
                case ActNoticeType.ConsumeLottery:
                    this.currentTab = this.consumeDrawTab;
                    break;
                case ActNoticeType.FlameGoldRank:
                    this.currentTab = this.flameGoldRankTab;
                    break;

            }
        }
    }
    protected override void OnClose()
    {
        base.OnClose();
    }
    /// <summary>
    /// Moves the scroll bar forward one page of tabs, capped at the end.
    /// </summary>
    private void OnNextClick()
    {
        scrollView.Press(true);
        // Step is one page over the scrollable part: with 10 tabs, 4 / (10 - 4) = 0.667, so from
        // 0.5 the value becomes min(1.167, 1) = 1.
        float change = (OnePageTitleNum) / ((float)totalTitleNum - (float)OnePageTitleNum);
        float value = Math.Min(change + scrollBar.value, 1f);
        scrollBar.value = value;
    }
    /// <summary>
    /// Mirror of OnNextClick, moving back one page and stopping at 0.
    /// </summary>
    private void OnPreClick()
    {
        float change = (OnePageTitleNum) / ((float)totalTitleNum - (float)OnePageTitleNum);
        float value = Math.Max(scrollBar.value - change, 0.0f);
        scrollBar.value = value;
    }
    private void OnScorllBarChange()
    {
        RefreshArrowState();
    }
    /// <summary>
    /// Both arrows hide when every tab fits on one page; otherwise "up" hides at the top (0) and
    /// "down" at the bottom (1), by exact comparison.
    /// </summary>
    private void RefreshArrowState()
    {
        if (totalTitleNum <= OnePageTitleNum)
        {
            btnPre.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
        }
        else
        {
            btnPre.gameObject.SetActive(scrollBar.value == 0f ? false : true);
            btnNext.gameObject.SetActive(scrollBar.value == 1f ? false : true);
        }
    }
   
    /// <summary>
    /// Setting the first tab's toggle on turns the other grouped tabs off, and their handlers close
    /// their sub-windows; Show(false) then closes the first tab's window and hides it before the
    /// window itself returns.
    /// </summary>
    public override void OnReturn()
    {
        scrollView.ResetPosition();
        this.currentTab = this.tabList[0];
        this.currentTab.toggle.value = true;
        currentTab.Show(false);
        base.OnReturn();
       
    }
    

    /// <summary>
    /// Order matters: clear the list, show and refresh every tab (Show(true) re-adds it), lay out
    /// the table, sort, count, then reselect; each RefreshTabView needs the Show call just before
    /// it because hidden tabs skip their refresh.
    /// </summary>
    private void RefreshTabList()
    {
        tabList.Clear();
        // Most tabs are shown when ActivityMgr's icon state is anything but eIST_No; the
        // exceptions below use their own checks.
        sprintLevelTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_SprintLevel) != IconShowType.eIST_No);
        sprintLevelTab.RefreshTabView();
        investmentTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_Investment) != IconShowType.eIST_No);
        investmentTab.RefreshTabView();
        consumeRwdTab.Show(PluginSingleton<ActivityMgr>.Instance.consumeRwdInfo.isOpen);
        consumeRwdTab.RefreshTabView();
        callFriendTab.Show(VersionMgr.Instance.openCallFriend);
        callFriendTab.RefreshTabView();
        accRechargeTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_RechargeGift) != IconShowType.eIST_No);
        accRechargeTab.RefreshTabView();
        arGetCardTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_ActRechargeGetCard) != IconShowType.eIST_No);
        arGetCardTab.RefreshTabView();
        onceRechargeTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_DailyRecharge) != IconShowType.eIST_No);
        onceRechargeTab.RefreshTabView();
        rebateStoreTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_RebateStore) != IconShowType.eIST_No);
        rebateStoreTab.RefreshTabView();
        divinationTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActTimeLimitDrawCard) != IconShowType.eIST_No);
        divinationTab.RefreshTabView();
        rechargeDrawTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActRechargeLottery) != IconShowType.eIST_No);
        rechargeDrawTab.RefreshTabView();
        consumeDrawTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActConsumeLottery) != IconShowType.eIST_No);
        consumeDrawTab.RefreshTabView();
        newServerTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActSevenDayEvent) != IconShowType.eIST_No);
        newServerTab.RefreshTabView();
        // The competition tabs follow the flags updated by the close-state replies, not the icon
        // state.
        levelCompetitionTab.Show(!levelRankOver);
        levelCompetitionTab.RefreshTabView();
        powerCompetitionTab.Show(!powerRankOver);
        powerCompetitionTab.RefreshTabView();
        playerReturnTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_PlayerReturn) != IconShowType.eIST_No);
        playerReturnTab.RefreshTabView();
        festivalCollectTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_FestivalCollect) != IconShowType.eIST_No);
        festivalCollectTab.RefreshTabView();
        flameGoldRankTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.FlameGoldRank) != IconShowType.eIST_No);
        flameGoldRankTab.RefreshTabView();
        limitGetTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.LimitGetActivity) != IconShowType.eIST_No);
        limitGetTab.RefreshTabView();
        vipAwardTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.VipRewardActivity) != IconShowType.eIST_No);
        vipAwardTab.RefreshTabView();
        collectRewardTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.FestivalCollectActivity) != IconShowType.eIST_No);
        collectRewardTab.RefreshTabView();
        exchangeTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ExchangeActivity) != IconShowType.eIST_No);
        exchangeTab.RefreshTabView();
        treasureHunt.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.TreasureHunt) != IconShowType.eIST_No);
        treasureHunt.RefreshTabView();
        crystalDraw.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActivateDraw) != IconShowType.eIST_No);
        crystalDraw.RefreshTabView();
        // Needs both an active icon state and the UT_TreasureKing unlock being ready or done.
        treasureKing.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.Guess) != IconShowType.eIST_No && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_TreasureKing));
        treasureKing.RefreshTabView();
        GroupBuyTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_GroupBuyActivity) != IconShowType.eIST_No);
        GroupBuyTab.RefreshTabView();
        wonderfulAct.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActWonderAct) != IconShowType.eIST_No);
        wonderfulAct.RefreshTabView();
        dailyRecharge.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActDailyRecharge) != IconShowType.eIST_No);
        dailyRecharge.RefreshTabView();
        // Shown when either the match system is open or the UT_ThreeMatch unlock check passes.
        guardianThreeMatch.Show(ThreeMatchGemMgr.Instance.isOpen || PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(UnlockType.UT_ThreeMatch));
        guardianThreeMatch.RefreshTabView();
        dreamGiftTab.Show((PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.DreamGift) != IconShowType.eIST_No && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_DreamGift)));
        dreamGiftTab.RefreshTabView();
        agateTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActAgate) != IconShowType.eIST_No);
        agateTab.RefreshTabView();
        SaltEquipTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActSalt) != IconShowType.eIST_No);
        SaltEquipTab.RefreshTabView();
        superSpecialDrawTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActTimeLimitRewardDraw) != IconShowType.eIST_No);
        superSpecialDrawTab.RefreshTabView();
        activityTowerTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.ActTower) != IconShowType.eIST_No);
        activityTowerTab.RefreshTabView();

        // The sign-in tab is always shown, so tabList is never empty after this refresh and
        // tabList[0] below has a value.
        signInTab.Show(true);
        signInTab.RefreshTabView();

        fateDrawTab.Show(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_FateDraw));
        fateDrawTab.RefreshTabView();

        // The seven-day tab hides once the picked-up count equals the prize count; e.g. 7 of 7
        // picked up hides it, 5 of 7 shows it.
        bool sevenLoginComplete = PluginSingleton<ActivityMgr>.Instance.sevenLoginData.pickedUp.Count == PluginSingleton<ActivityMgr>.Instance.sevenLoginData.prizeList.Count;
        sevenLoginTab.Show(!sevenLoginComplete);
        sevenLoginTab.RefreshTabView();
        levelRewardTab.Show(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.eAT_SprintLv) != IconShowType.eIST_No);
        levelRewardTab.RefreshTabView();
        // The festival tab is shown only while loginPrizes exists.
        festivalTab.Show(PluginSingleton<ActivityMgr>.Instance.loginPrizes != null);
        festivalTab.RefreshTabView();
        tabTable.Reposition();
        // Sorting tabList by the names set in RefreshTabView decides which tab is first and
        // becomes the default.
        tabList.Sort(TabGroup.Sort);

        // Page arithmetic uses the table's child count, not tabList.Count.
        totalTitleNum = tabTable.children.Count;//冲级红利, 每日充值奖励,每日累充等等

        // If the remembered tab was not shown this time, the scroll resets to the top and the
        // first sorted tab takes over.
        if (!tabList.Contains(currentTab))
        {
            this.scrollBar.value = 0;
            this.currentTab = this.tabList[0];
        }
       
        // Called directly because setting a toggle that is already on fires no change event, and
        // the sub-window still has to open.
        currentTab.OnToggleChanged();
        currentTab.toggle.value = true;
        RefreshArrowState();
    }

    /// <summary>
    /// Maps an ActivityType to its tab, selects it and scrolls it into view; a type with no case
    /// keeps the current tab.
    /// </summary>
    public void SetCurrentTab(ActivityType _at, int _festivalID = 0)
    {
        switch (_at)
        {
            case ActivityType.eAT_Signin:
            case ActivityType.eAT_GroupBuy2:
                currentTab = signInTab;
                break;
            case ActivityType.eAT_SprintLevel:
                currentTab = sprintLevelTab;
                break;
            case ActivityType.eAT_Investment:
                currentTab = investmentTab;
                break;
            case ActivityType.eAT_ConsumeGift:
                currentTab = consumeRwdTab;
                break;
            case ActivityType.eAT_RechargeGift:
                currentTab = accRechargeTab;
                break;
            case ActivityType.ActTimeLimitDrawCard:
                currentTab = divinationTab;
                break;
            case ActivityType.eAT_DailyRecharge:
                currentTab = onceRechargeTab;
                break;
            case ActivityType.eAT_PlayerReturn:
                currentTab = playerReturnTab;
                break;
            case ActivityType.eAT_RebateStore:
                currentTab = rebateStoreTab;
                break;
            case ActivityType.ActRechargeLottery:
                currentTab = rechargeDrawTab;
                break;
            case ActivityType.ActConsumeLottery:
                currentTab = consumeDrawTab;
                break;
            case ActivityType.eAT_ActRechargeGetCard:
                currentTab = arGetCardTab;
                break;
            case ActivityType.eAT_LevelCompetition:
                currentTab = levelCompetitionTab;
                break;
            case ActivityType.eAT_PowerCompetition:
                currentTab = powerCompetitionTab;
                break;
            case ActivityType.ActSevenDayEvent:
                currentTab = newServerTab;
                break;
            case ActivityType.eAT_FestivalCollect:
                currentTab = festivalCollectTab;
                break;
            case ActivityType.FlameGoldRank:
                currentTab = flameGoldRankTab;
                break;
            case ActivityType.VipRewardActivity:
                currentTab = vipAwardTab;
                break;
            case ActivityType.eAT_GroupBuyActivity:
                currentTab = GroupBuyTab;
                break;
            case ActivityType.ExchangeActivity:
                currentTab = exchangeTab;
                break;
            case ActivityType.ActAgate:
                currentTab = agateTab;
                break;
            case ActivityType.ActSalt:
                currentTab = SaltEquipTab;
                break;
            case ActivityType.ActTimeLimitRewardDraw:
                currentTab = superSpecialDrawTab;
                break;
            // Festival id 1 means the seven-day login tab, ids above 1 the festival tab; 0 or
            // negative leaves currentTab unchanged.
            case ActivityType.ActLoginSevenDay:
                if (_festivalID == 1)
                    currentTab = sevenLoginTab;
                else if (_festivalID > 1)
                    currentTab = festivalTab;
                break;
            case ActivityType.ActDailyRecharge:
                currentTab = dailyRecharge;
                break;
            case ActivityType.ThreeMatch:
                currentTab = guardianThreeMatch;
                break;
            case ActivityType.DreamGift:
                currentTab = dreamGiftTab;
                break;
            case ActivityType.ActTower:
                currentTab = activityTowerTab;
                break;
        }
        // Switching the toggle on fires OnToggleChanged, which opens the sub-window; if the tab is
        // hidden, it is selected without being in the list.
        currentTab.toggle.value = true;
        // Centres the list on the tab only when its position is outside the panel's visible area.
        if (!tabPanel.IsVisible(currentTab.parent.gameObject.transform.position))
            autoCenter.CenterOn(currentTab.parent.gameObject.transform);
    }
    /// <summary>
    /// Answers whether the icon for an activity type should be shown, using the same rules
    /// RefreshTabList uses for most tabs.
    /// </summary>
    public bool CheckActivityIconSilence(ActivityType _at, int festivalId = 0)
    {
        if (_at == ActivityType.eAT_SprintLv || _at == ActivityType.eAT_GroupBuy2)
            return true;
        if (_at == ActivityType.eAT_ConsumeGift)
            return PluginSingleton<ActivityMgr>.Instance.consumeRwdInfo.isOpen;
        if (_at == ActivityType.eAT_CallFriend)
            return VersionMgr.Instance.openCallFriend;
        if (_at == ActivityType.eAT_LevelCompetition)
            return !levelRankOver;
        if (_at == ActivityType.eAT_PowerCompetition)
            return !powerRankOver;
        if (_at == ActivityType.ActLoginSevenDay)
        {
            if (festivalId == 1)
            {
                // Festival id 1 checks the seven-day data: it needs a non-zero id and a picked-up
                // count other than 7.
                return PluginSingleton<ActivityMgr>.Instance.sevenLoginData.id != 0 && PluginSingleton<ActivityMgr>.Instance.sevenLoginData.pickedUp.Count != 7;
            }
            // Any other festival id is shown only when the loaded login prizes carry that same id.
            if (PluginSingleton<ActivityMgr>.Instance.loginPrizes != null && PluginSingleton<ActivityMgr>.Instance.loginPrizes.id == festivalId)
                return true;
            return false;
        }
        // All remaining types fall back to ActivityMgr's icon state.
        return PluginSingleton<ActivityMgr>.Instance.GetIconShowType(_at) != IconShowType.eIST_No;
    }
    /// <summary>
    /// Only sets the field; the divination tab is opened when a later RefreshTabList or toggle
    /// change acts on currentTab.
    /// </summary>
    public void SetCurrentTabAtLimitDiv()
    {
        currentTab = divinationTab;
    }
   
    /// <summary>
    /// Removes itself from the X10Second timed message, so one registration leads to a single call,
    /// and then asks the notice window to set its type; with enActNotice off it does nothing.
    /// </summary>
    public void ShowActNotice(params object[] _objs)
    {
        if (VersionMgr.Instance.enActNotice)
        {
            OnTimeMsg.UnregisterMsg(OnTimeMsgType.X10Second, ShowActNotice);
            BaseWindowWrapper<ActNoticeWindow>.instance.SetType();
        }
    }
   
    /// <summary>
    /// Any of the reward-related packets registered in OnPreOpen rebuilds the whole tab list.
    /// </summary>
    private void OnRefreshRewardIcon(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshTabList();
    }

    /// <summary>
    /// Stores the server's level-competition state and refreshes only when "over" or the first-time
    /// flag changed.
    /// </summary>
    private void OnCheckLvCompetition(CrystalNetClient.NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<c2g.S_LevelCompeteClose.data>();
        // Example: stored over=true, packet over=false gives a change, so the tab list is rebuilt
        // and the level tab appears.
        bool isChangeRedTag = levelRankOver != packet.over || isLvRedPointShow != packet.isFirstTime;
        levelRankOver = packet.over;
        isLvRedPointShow = packet.isFirstTime;
        // Skipping the refresh when nothing changed avoids reopening the current sub-window for
        // repeated replies.
        if (isChangeRedTag)
            RefreshTabList();
    }
    /// <summary>
    /// Same rule as OnCheckLvCompetition, for the fight-power competition flags.
    /// </summary>
    private void OnCheckPowerCompetition(CrystalNetClient.NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<c2g.S_FightPowerCompeteClose.data>();
        bool isChangeRedTag = powerRankOver != packet.over || isPowerRedPointShow != packet.isFirstTime;
        powerRankOver = packet.over;
        isPowerRedPointShow = packet.isFirstTime;
        if (isChangeRedTag)
            RefreshTabList();
    }
    /// <summary>
    /// Only the time-limited draw type updates a tab here; events for other types are ignored.
    /// </summary>
    void OnActivityRedTagEvent(ActivityType _aType, bool _show)
    {
        switch (_aType)
        {
            case ActivityType.ActTimeLimitDrawCard:
                divinationTab.SetRedTagShow(_show);
                break;
        }
    }


    /// <summary>
    /// A job change can alter which activities apply, so the tab list is rebuilt.
    /// </summary>
    private void OnUpdateActivityCount(params object[] _objs)
    {
        RefreshTabList();
    }

    /// <summary>
    /// Rebuilds the tab list when the exchange activity's tab state changes.
    /// </summary>
    private void OnUpdateExchangeState(params object[] _objs)
    {
        RefreshTabList();
    }
}
