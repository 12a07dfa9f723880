/*
 * Drives the mine-cave screen: a 25-slot dig grid, a mystery-cave panel, per-quality output
 * counters, a top row of up to five item counts, and the reset, help and add-count buttons.
 * OnPreOpen registers six protocol handlers (module 32, ids 18 to 23) and two window messages,
 * then asks AdventureMineMgr for cave info, secret-cave info and the friend list; OnPreClose
 * unregisters the same handlers and messages. Server replies arrive in the S201x handlers, which
 * read slot data from the packet or from AdventureMineMgr.mineSlots and redraw through the Refresh
 * methods. Each nested MineGroup wraps one grid cell: it sends the dig request on click and
 * animates rewards, calling back into the window singleton for the fly effect and its target.
 * OpenMineWindow must set caveType and playerCid before the window opens, because OnPreOpen sends
 * both in its requests.
 */
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;
using c2g;
using core;
using System;
using core.ProtoEnum;

/// <summary>
/// 迷雾矿脉
/// </summary>

public class MineWindow : BaseWindowWrapper<MineWindow>
{
    #region MineGroup
    /// <summary>
    /// One cell of the dig grid. InitGroup must run first, since it binds every child widget and
    /// the click handler. The slot stays unset until SetMineSlot is called, and OnSelect reads it.
    /// </summary>
    private class MineGroup : UIGroup
    {
        private UISprite mineQuality;
        private UIProgressBarEx progress;
        private UILabelEx mineNum;
        public GameObject sptLock;
        public UIButton slotBtn;
        /// <summary>
        /// Anchor for the looping start effect that RefeshMineState plays on open slots and the dig
        /// handler stops once a slot is mined.
        /// </summary>
        public GameObject effectGo;

        private UILabelEx critNum;
        private GameObject critSprite;

        private UISprite reward;
        private TweenPosition tweenPos;

        private GameObject effect;

        // 矿洞编号
        private int index;
        // 矿洞数据
        private MineSlot slot;
        // 矿洞类别
        private MineCaveType caveType;

        /// <summary>
        /// _idx is the zero-based grid position; the matching cell object is bound separately
        /// through InitGroup.
        /// </summary>
        public MineGroup(int _idx)
        {
            index = _idx;
        }

        /// <summary>
        /// Widgets are found by fixed child paths, so these names must match the cell prefab.
        /// Spt_Reward is read twice: once as the sprite that shows the reward icon, and once as the
        /// TweenPosition that moves it. The button is the component on the cell root itself, not on
        /// a child.
        /// </summary>
        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            mineQuality = _parent.GetChildControl<UISprite>("Spt_Icon");
            progress = _parent.GetChildControl<UIProgressBarEx>("UIPrg_progress");
            mineNum = _parent.GetChildControl<UILabelEx>("UIPrg_progress/Lbl_Content");
            sptLock = _parent.GetChildControl<Transform>("Spt_Lock").gameObject;

            critNum = _parent.GetChildControl<UILabelEx>("Lbl_up");
            critSprite = _parent.GetChildControl<Transform>("Lbl_up/Spt_BJ").gameObject;

            reward = _parent.GetChildControl<UISprite>("Spt_Reward");
            tweenPos = _parent.GetChildControl<TweenPosition>("Spt_Reward");

            effectGo= _parent.GetChildControl<Transform>("SelectEffect").gameObject;
            slotBtn = _parent.GetComponent<UIButton>();
            // EventDelegate.Set replaces any existing onClick handlers, so OnSelect is the cell's
            // only click handler.
            EventDelegate.Set(slotBtn.onClick, OnSelect);
        }

        /// <summary>
        /// Stores the slot and cave type for OnSelect, then takes the icon from the RefMineSlot row
        /// for this cave type and slot quality. The icon is hidden for NULL slots, and the progress
        /// bar shows only while the slot is Normal. For example, digNum 3 and maxNum 5 give the
        /// text "3/5" and the value 0.6. The cast makes this a float division, so a maxNum of 0
        /// yields NaN or infinity instead of throwing.
        /// </summary>
        public void SetMineSlot(MineSlot _slot, MineCaveType _caveType)
        {
            slot = _slot;
            caveType = _caveType;

            RefMineSlot mine = RefMineSlot.GetRefMineSlot(_caveType, _slot.quality);
            RefIcon.SetSprite(mineQuality, mine.icon);
            mineQuality.gameObject.SetActive(slot.state != MineSlotState.NULL);

            progress.gameObject.SetActive(slot.state == MineSlotState.Normal);
            mineNum.text = slot.digNum + "/" + slot.maxNum;
            progress.value = (float)slot.digNum / slot.maxNum;
        }

        /// <summary>
        /// Plays the drop animation for one dig. The crit label always shows the multiplier, but
        /// the crit sprite appears only when the multiplier is above 1. Only the first reward's
        /// icon is shown, so the list must be non-empty; callers check prizes.Count before calling.
        /// When the tween ends, the sprite hides and the window flies an effect to the top-row item
        /// for this cave's product, running _delegate on arrival.
        /// </summary>
        public void SetGetReward(List<RewardStruct> rewardStructList,int _critNum = 1,EventDelegate.Callback _delegate = null)
        {
            //暴击图片隐藏
            critSprite.SetActive(_critNum > 1);
            critNum.gameObject.SetActive(true);

            critNum.text = _critNum.ToString();
            critNum.gameObject.ResetTween(true);
            critNum.gameObject.BeginTween(true);

            reward.gameObject.SetActive(true);
            RefIcon.SetSprite(reward, RefUniformItem.GetItemIconID(rewardStructList[0].ItemType, rewardStructList[0].ItemID));
            // The integer overload of Random.Range excludes its upper bound, so x lands in -80 to
            // 79 relative to the cell.
            tweenPos.to = new Vector3(UnityEngine.Random.Range(-80, 80), UnityEngine.Random.Range(-85, -90), 0);
            reward.gameObject.ResetTween(true);
            reward.gameObject.BeginTween(true);
            reward.gameObject.TweenFinishAction(true, () =>
            {
                reward.gameObject.SetActive(false);
                // GetCurProduct returns null when no top-row item matches this cave's product, and
                // .parent is read from its result.
                BaseWindowWrapper<MineWindow>.instance.PlayFlyEffect(reward.gameObject, BaseWindowWrapper<MineWindow>.instance.GetCurProduct().parent, _delegate);
            });
        }

        /// <summary>
        /// When digFinishNum has reached 25, every slot is mined and a click only shows a reset
        /// hint. Otherwise NULL and Normal slots both send a dig request for this cave type and
        /// slot id, and the reply is handled by S2012_MineCave_DigMine. A Mined slot only shows a
        /// message. As a nested class, this group can read the outer window's private digFinishNum.
        /// </summary>
        private void OnSelect()
        {
            if (BaseWindowWrapper<MineWindow>.instance.digFinishNum == MineWindow.Max_Mine_Count)
            {
                GameMessage.ShowMessage("ResetTheCaveTips");
                return;
            }
            switch (slot.state)
            {
                case MineSlotState.NULL:
                case MineSlotState.Normal:
                PluginSingleton<AdventureMineMgr>.Instance.C2012_MineCave_DigMine((int)caveType, slot.slotId);
                    break;
                case MineSlotState.Mined:
                    GameMessage.ShowMessage("DigMineFinished");
                    break;
            }
        }
    }
    #endregion

    //总共25个矿洞
    public const int Max_Mine_Count = 25;
    /// <summary>
    /// Indexed both by grid position and by server slotId in RefreshMineSlot and the dig handler.
    /// Slot ids therefore have to be 0-based positions in the same order as
    /// AdventureMineMgr.mineSlots.
    /// </summary>
    private MineGroup[] mines = new MineGroup[Max_Mine_Count];

    #region 神秘矿洞ui
    private UILabelEx mysDesc;
    private UIProgressBarEx mysProgress;
    private UILabelEx mysProgressLbl;
    private GameObject texLock;
    private UILabelEx mysStateLbl;
    private UIButton mysBtn;
    private GameObject tipsGo;//未开启提示
    #endregion

    #region 矿洞产出ui
    private UISprite mineSprite;

    private UISprite whiteSprite;
    private UISprite greenSprite;
    private UISprite blueSprite;
    private UISprite purpleSprite;
    private UISprite orangeSprite;

    private UILabelEx white;
    private UILabelEx green;
    private UILabelEx blue;
    private UILabelEx purple;
    private UILabelEx orange;
    #endregion

    #region 重置矿洞按钮
    private UILabelEx restTimes;
    private UIButton resetBtn;
    private UIButton assistFriendBtn;
    #endregion

    #region 开采矿脉
    /// <summary>
    /// 恢复时间
    /// </summary>
    private UILabelEx recoveryTime;
    /// <summary>
    /// 剩余次数
    /// </summary>
    private UILabelEx curTimes;
    /// <summary>
    /// 增加次数
    /// </summary>
    private UIButton addNumBtn;
    #endregion

    private UIGrid uiGrid;
    /// <summary>
    /// Five top-row displays, bound in order from Group1 to Group5. RefreshWindowTopItems fills
    /// them and GetCurProduct searches them.
    /// </summary>
    private List<ItemGroup> itemGroupList = new List<ItemGroup>();

    /// <summary>
    /// Holds only the TweenScale most recently added by AddTweenScale.
    /// </summary>
    private TweenScale tweenScale;

    // 当前矿洞等级
    private MineCaveType caveType;
    // 当前玩家id
    private long playerCid;
    //当前挖掘的数量
    int secretNum;
    //挖掘完成的数量
    private int digFinishNum;

    /// <summary>
    /// Input blocker shown while a mined slot's effects and reward window play. It is hidden again
    /// when the end effect finishes with no prizes, or when the reward window closes.
    /// </summary>
    private GameObject boxcollider;

    /// <summary>
    /// Runs once to bind all window widgets and the click handlers. The reset, help, add-count and
    /// mystery buttons each get one handler through EventDelegate.Set.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        mysDesc = uiPrefab.GetChildControl<UILabelEx>("Mysterious/Lbl_1");
        mysProgress = uiPrefab.GetChildControl<UIProgressBarEx>("Mysterious/UIPrg_progress");
        mysProgressLbl = uiPrefab.GetChildControl<UILabelEx>("Mysterious/UIPrg_progress/Lbl_Content");
        texLock = uiPrefab.GetChildControl<Transform>("Mysterious/Texture_Lock").gameObject;
        mysStateLbl = uiPrefab.GetChildControl<UILabelEx>("Mysterious/Lbl_Title");
        tipsGo = uiPrefab.GetChildControl<Transform>("Mysterious/Lbl_Tip").gameObject;
        mysBtn = uiPrefab.GetChildControl<UIButton>("Mysterious");
        EventDelegate.Set(mysBtn.onClick, OpenMineMysWnd);
        #region 矿洞产出
        mineSprite = uiPrefab.GetChildControl<UISprite>("Grid2/Lbl_Tip/Spt_Icon");
        whiteSprite = uiPrefab.GetChildControl<UISprite>("Grid2/00");
        greenSprite = uiPrefab.GetChildControl<UISprite>("Grid2/01");
        blueSprite = uiPrefab.GetChildControl<UISprite>("Grid2/02");
        purpleSprite = uiPrefab.GetChildControl<UISprite>("Grid2/03");
        orangeSprite = uiPrefab.GetChildControl<UISprite>("Grid2/04");
        white = uiPrefab.GetChildControl<UILabelEx>("Grid2/00/Lbl_Num");
        green = uiPrefab.GetChildControl<UILabelEx>("Grid2/01/Lbl_Num");
        blue = uiPrefab.GetChildControl<UILabelEx>("Grid2/02/Lbl_Num");
        purple = uiPrefab.GetChildControl<UILabelEx>("Grid2/03/Lbl_Num");
        orange = uiPrefab.GetChildControl<UILabelEx>("Grid2/04/Lbl_Num");
        #endregion

        #region 重置矿洞
        restTimes = uiPrefab.GetChildControl<UILabelEx>("Btn_Reset/Lbl_Num");
        resetBtn = uiPrefab.GetChildControl<UIButton>("Btn_Reset");
        assistFriendBtn = uiPrefab.GetChildControl<UIButton>("Btn_Help");
        EventDelegate.Set(resetBtn.onClick, OnReset);
        EventDelegate.Set(assistFriendBtn.onClick, OnAssist);
        #endregion

        #region 开采矿脉
        recoveryTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num/Lbl_Time");
        curTimes = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num");
        addNumBtn = uiPrefab.GetChildControl<UIButton>("Lbl_Num/Btn_Add");
        EventDelegate.Set(addNumBtn.onClick, OnAddNum);
        #endregion

        for (int i = 0; i < Max_Mine_Count; i++)
        {
            var mine = new MineGroup(i);
            // Grid cells are named with two-digit numbers, so i = 0 maps to "Grid1/01" and i = 24
            // maps to "Grid1/25".
            string path = string.Format("Grid1/{0}", (i + 1).ToString("D2"));
            mine.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
            mines[i] = mine;
        }

        uiGrid = uiPrefab.GetChildControl<UIGrid>("Container_Coins");
        // The loop count 5 is fixed to the Group1 to Group5 children, whatever the length of the
        // configured item list.
        for (int i = 0; i < 5; i++)
        {
            var path = string.Format("Container_Coins/Group{0}", i + 1);
            var itemGroup = new ItemGroup();
            itemGroup.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
            itemGroupList.Add(itemGroup);
        }

        boxcollider = uiPrefab.GetChildControl<Transform>("Btn_Collider").gameObject;
        // The blocker starts hidden and is shown only by the dig handler.
        boxcollider.SetActive(false);
    }

    /// <summary>
    /// Handlers are registered before the requests are sent, so the replies have somewhere to land;
    /// the requests use the caveType and playerCid set by OpenMineWindow. In the shown code the
    /// grid is first drawn by S2014_MineCave_DigPenalUpdate, the only caller of
    /// RefreshMineSlotList. RefreshTime is attached to the window manager's update event, so the
    /// recovery time text refreshes continuously while the window is open.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.MineWindow);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 18, S2012_MineCave_DigMine);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 19, S2013_MineCave_ResetCave);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 20, S2014_MineCave_DigPenalUpdate);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 21, S2015_MineCave_ResetNumUpdate);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 22, S2016_MineCave_DigNumUpdate);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo);
        PluginSingleton<AdventureMineMgr>.Instance.C2011_MineCave_QueryCaveInfo(playerCid, (int)caveType);
        PluginSingleton<AdventureMineMgr>.Instance.C2017_MineCave_QuerySecretCaveMiniInfo(playerCid);
        PluginSingleton<AdventureMineMgr>.Instance.C201e_MineCave_FriendList();
        WinMsg.RegisterMsg(WinMsgType.OnModifySecretMineNum, OnChangeSecretSlot);
        WinMsg.RegisterMsg(WinMsgType.UpdateItem, OnUpdateItem);
        EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);
        RefreshWindowTopItems();
    }

    /// <summary>
    /// Each handler, message and update hook registered in OnPreOpen is removed here with the same
    /// ids and delegates.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 18, S2012_MineCave_DigMine);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 19, S2013_MineCave_ResetCave);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 20, S2014_MineCave_DigPenalUpdate);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 21, S2015_MineCave_ResetNumUpdate);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 22, S2016_MineCave_DigNumUpdate);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo);
        WinMsg.UnregisterMsg(WinMsgType.OnModifySecretMineNum, OnChangeSecretSlot);
        WinMsg.UnregisterMsg(WinMsgType.UpdateItem, OnUpdateItem);
        EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // 解锁功能
        PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.KuangDong);
        // 引导相关
        WinMsg.SendMsg(WinMsgType.OpenFunctionRelatedWindow, new object[] { UnlockType.KuangDong.ToString() });
    }

    #region 打开窗口
    /// <summary>
    /// Stores the cave type and player id that OnPreOpen and the handlers read, then opens this
    /// window together with the resource bar.
    /// </summary>
    public void OpenMineWindow(MineCaveType _caveType,long _cid)
    {
        caveType = _caveType;
        playerCid = _cid;
        WindowManager.Instance.OpenAndRecordAllOpen<MineWindow>
            (BaseWindowWrapper<MineWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    #endregion

    /// <summary>
    /// 刷新道具列表
    /// </summary>
    private void RefreshWindowTopItems()
    {
        // Reads a semicolon-separated list of item ids from the general config key
        // MineDiggerItemList. Entries that fail to parse, have no item row, or repeat an id are
        // skipped. Each remaining item is paired with the player's current count. For example,
        // "101;abc;101;102" yields items 101 and 102, provided both have rows.
        Dictionary<int, RewardStruct> mineItemData = new Dictionary<int, RewardStruct>();
        string key = string.Format("MineDiggerItemList");
        string[] MineDigger = RefGeneral.GetStringValue(key, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < MineDigger.Length; i++)
        {
            int itemId = 0;
            if (int.TryParse(MineDigger[i], out itemId))
            {
                var item = RefUniformItem.GetRef(itemId);
                if (item == null || mineItemData.ContainsKey(itemId)) continue;
            
                mineItemData.Add(itemId, new RewardStruct(item, PluginSingleton<ItemMgr>.Instance.GetItemCount(item.ItemID)));
            }
        }
        List<RewardStruct> ItemDataList = new List<RewardStruct>(mineItemData.Values);
        for (int i = 0; i < ItemDataList.Count; i++)
        {
            // If more than five valid items are configured, the extras are not shown.
            if (i >= itemGroupList.Count) break;
            itemGroupList[i].parent.SetActive(true);
            itemGroupList[i].SetGroupValue(ItemDataList[i]);
        }
        // Hides the groups that received no item; with three items, Group4 and Group5 are hidden.
        for (int i = ItemDataList.Count; i < itemGroupList.Count; i++)
        {
            itemGroupList[i].parent.SetActive(false);
        }
        // Asks the grid to lay out again, because group visibility may have changed.
        uiGrid.repositionNow = true;
    }

    /// <summary>
    /// Each call adds another TweenScale to the label, scaling toward 1.5 over 0.3 seconds. The
    /// curve goes 0 to 1 and back to 0, so the label swells and returns to its normal size. By
    /// default the tween is enabled, so it starts at once.
    /// </summary>
    private void AddTweenScale(UILabelEx _lbl,bool _enabled = true)
    {
        tweenScale = _lbl.gameObject.AddComponent<TweenScale>();
        tweenScale.from = Vector3.one;
        tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
        tweenScale.duration = 0.3f;
        tweenScale.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 0), new Keyframe(0.5f, 1, 0.5f, 1), new Keyframe(1, 0, 0.5f, 0) });
        tweenScale.enabled = _enabled;
    }

    /// <summary>
    /// Returns the top-row group whose item uniform id equals this cave's product id. It returns
    /// null when none matches, for example when the config list omits that item or places it after
    /// the fifth entry.
    /// </summary>
    public ItemGroup GetCurProduct()
    {
        for (int i = 0; i < itemGroupList.Count; i++)
        {
            if (itemGroupList[i].itemData.UniformID == RefMineSlot.GetMineCaveUniformID(caveType))
            {
                return itemGroupList[i];
            }
        }
        return null;
    }

    #region net
    private void OnChangeSecretSlot(object[] obj)
    {
        // The first message argument must be a boxed int, the new secret dig count.
        secretNum = (int)obj[0];
        RefreshSecretMine();
    }

    /// <summary>
    /// Redraws the top row with fresh counts, then pulses the count label of this cave's product.
    /// This relies on GetCurProduct finding a match.
    /// </summary>
    private void OnUpdateItem(object[] _objs)
    {
        RefreshWindowTopItems();
        AddTweenScale(GetCurProduct().itemNumber);
    }

    //重置按钮点击
    private void OnReset()
    {
        // With resets left, a confirmation is shown first. The text differs when any slot is still
        // Normal, as reported by CheckMineState, and either choice then sends the same reset
        // request. With no resets left, the player's VIP reset allowance is compared with the last
        // VIP row's allowance. If they are equal, no higher tier grants more and a limit message
        // appears. Otherwise the next qualifying VIP level is named, and confirming opens the
        // crystal shop.
        if (PluginSingleton<AdventureMineMgr>.Instance.resetNum > 0)
        {
            if (CheckMineState())
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CurNotMiningTips"),
                GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing,
                delegate
                {
                    PluginSingleton<AdventureMineMgr>.Instance.C2013_MineCave_ResetCave((int)caveType);
                });
            }
            else
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RestMineTips"),
                GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing,
                delegate
                {
                    PluginSingleton<AdventureMineMgr>.Instance.C2013_MineCave_ResetCave((int)caveType);
                });
            }
        }
        else
        {
            RefVIP mineInfor = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
            // RefVIP.vip.Count - 1 is the index of the last VIP row.
            if (mineInfor.ResetMineCaveTimes == RefVIP.GetRefVIPInfo(RefVIP.vip.Count - 1).ResetMineCaveTimes)
            {
                GameMessage.ShowMessage("RestTimesLimit");
                return;
            }
            else
            {
                var nextRefVip = RefVIP.GetResetMineRefVIP(mineInfor);
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("PromoteVIPToResetNum", nextRefVip.VIPLevel),
                GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing,
                delegate
                {
                    WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>
                    (BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
                });
            }
        }
    }

    //求助按钮点击
    private void OnAssist()
    {
        // The help window opens only when the friend list requested in OnPreOpen has at least one
        // entry.
        if(PluginSingleton<AdventureMineMgr>.Instance.mineFriends.Count > 0)
        {
            BaseWindowWrapper<MineFriendsWindow>.Open();
        }
        else
        {
            GameMessage.ShowMessage("NoAssistFriend");
        }
    }

    //增加次数点击
    private void OnAddNum()
    {
        BaseWindowWrapper<MineBuyWindow>.Open();
    }

    //打开神秘矿洞窗口
    private void OpenMineMysWnd()
    {
        // While the secret cave is locked, the "not open" tip is shown and its tween replays on
        // each click. Once it is open, the mysterious-cave window opens for the same player id.
        switch (PluginSingleton<AdventureMineMgr>.Instance.secretMineIsOpen)
        {
            case false:
                tipsGo.SetActive(true);
                tipsGo.ResetTween(true);
                tipsGo.BeginTween(true, true);
                break;

            case true:
                BaseWindowWrapper<MineMysteriousWindow>.instance.OpenMineMysteryWindow(playerCid);
                break;
        }
    }

    #region windowdata refresh
    //刷新神秘矿洞属性
    private void RefreshSecretMine()
    {
        // The panel state is derived here. A closed secret cave is NULL; an open cave whose
        // secretNum has reached secretMineMaxNum is Mined; any other open cave is Normal. For
        // example, with a max of 10 and secretNum 4, the state is Normal and the panel shows
        // "4/10" and 0.4.
        MineSlotState mysState;
        if (PluginSingleton<AdventureMineMgr>.Instance.secretMineIsOpen)
        {
            if (secretNum == PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum)
            {
                mysState = MineSlotState.Mined;
            }
            else
            {
                mysState = MineSlotState.Normal;
            }
        }
        else
            mysState = MineSlotState.NULL;

        // The lock is shown and progress hidden by default; only the Normal case reverses both.
        texLock.SetActive(true);
        mysProgress.gameObject.SetActive(false);
        switch (mysState)
        {
            case MineSlotState.NULL:
                mysDesc.text = GameMessage.GetLang("SecretMineTip");
                mysStateLbl.text = GameMessage.GetLang("SecretMineLock");
                break;

            case MineSlotState.Normal:
                mysDesc.text = GameMessage.GetLang("SecretMineRewardTip", PluginSingleton<AdventureMineMgr>.Instance.canExploreTimes);
                mysStateLbl.text = GameMessage.GetLang("SecretMineOpen");
                mysProgressLbl.text = secretNum + "/" + PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum;
                mysProgress.value = (float)secretNum / PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum;
                mysProgress.gameObject.SetActive(true);
                texLock.SetActive(false);
                // The 10000-second duration keeps the glow on the mystery button for as long as
                // the window is realistically open.
                UINormalEffect.BeginEffect(this, "UI_MineMysterious_2", mysBtn.gameObject, 0f, 10000, true);
                break;

            case MineSlotState.Mined:
                mysDesc.text = GameMessage.GetLang("SecretMineCloseTip");
                mysStateLbl.text = GameMessage.GetLang("SecretMineClose");
                break;
        }
    }

    //刷新矿洞信息
    private void RefreshMineSlotList()
    {
        // Recounts digFinishNum from zero so it matches the server's list, and pushes each slot
        // into the grid cell at the same index. This expects at most 25 entries in mineSlots.
        digFinishNum = 0;
        for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
        {
            mines[i].SetMineSlot(PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i], caveType);
            if (PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].state == MineSlotState.Mined)
            {
                digFinishNum++;
            }
        }
    }

    //刷新单个矿洞信息
    private void RefreshMineSlot(MineSlot _slot)
    {
        // Uses slotId directly as the index into mines.
        mines[_slot.slotId].SetMineSlot(_slot, caveType);
    }

    //刷新挖矿产出
    private void RefreshProduce(MineQuality _quality)
    {
        // Counts the slots of this quality that have already been revealed (state other than NULL)
        // and subtracts them from the cave's configured total for that quality. For example, a
        // slotNum of 6 with 2 revealed shows "4/6" in white; 0 remaining shows in red.
        // [RRGGBB]...[-] are NGUI colour tags.
        int byNum = 0;
        for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
        {
            if (PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].state != MineSlotState.NULL &&
                PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].quality == _quality)
            {
                byNum++;
            }
        }

        RefMineSlot mineSlot = RefMineSlot.GetRefMineSlot(caveType, _quality);
        int slotNum = mineSlot.slotNum - byNum;
        string str = slotNum != 0 ? string.Format("[FFFFFF]{0}/{1}[-]", slotNum, mineSlot.slotNum) : string.Format("[FF0000]{0}/{1}[-]", slotNum, mineSlot.slotNum);
        switch (_quality)
        {
            case MineQuality.White:
                white.text = str;
                RefIcon.SetSprite(whiteSprite, mineSlot.icon1);
                break;
            case MineQuality.Green:
                green.text = str;
                RefIcon.SetSprite(greenSprite, mineSlot.icon1);
                break;
            case MineQuality.Blue:
                blue.text = str;
                RefIcon.SetSprite(blueSprite, mineSlot.icon1);
                break;
            case MineQuality.Purple:
                purple.text = str;
                RefIcon.SetSprite(purpleSprite, mineSlot.icon1);
                break;
            case MineQuality.Orange:
                orange.text = str;
                RefIcon.SetSprite(orangeSprite, mineSlot.icon1);
                break;
        }
    }

    // 设置矿洞产出
    private void RefreshProduce()
    {
        // Sets the cave's product icon, then redraws the five quality counters. Their order does
        // not matter, because each call writes only its own label and sprite.
        RefIcon.SetSprite(mineSprite, RefMineSlot.GetMineCaveIcon(caveType));
        RefreshProduce(MineQuality.White);
        RefreshProduce(MineQuality.Blue);
        RefreshProduce(MineQuality.Green);
        RefreshProduce(MineQuality.Purple);
        RefreshProduce(MineQuality.Orange);
    }

    private void RefreshResetBtn()
    {
        // The reset button is enabled once any slot is no longer NULL; an untouched grid has
        // nothing to reset.
        bool enabled = false;
        for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
        {
            if (PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].state != MineSlotState.NULL)
            {
                enabled = true;
            }
        }
        resetBtn.isEnabled = enabled;
    }

    // 设置挖矿次数
    private void RefreshDigNum()
    {
        // Shows the current dig count against the configured limit, which defaults to 10 if the
        // key is missing.
        int limit = RefGeneral.GetIntValue("DigMineLimitNum", 10);
        curTimes.text = GameMessage.GetLang("CurDigMineTims", PluginSingleton<AdventureMineMgr>.Instance.digNum, limit);
    }

    private void RefreshResetNum()
    {
        restTimes.text = GameMessage.GetLang("CurMineResetTimes", PluginSingleton<AdventureMineMgr>.Instance.resetNum);
    }

    private void RefreshTime()
    {
        // Called on every window-manager update. At or above the limit, no recovery time is shown.
        // This read defaults to 0, so with the key missing the condition holds for any
        // non-negative count and the text stays empty.
        recoveryTime.text = PluginSingleton<AdventureMineMgr>.Instance.digNum >= RefGeneral.GetIntValue("DigMineLimitNum", 0)
            ? string.Empty : PluginSingleton<DailyRefreshValueMgr>.Instance.mineDiggerRefreshInfo.GetRecoverTime();
    }
    #endregion

    #endregion

    #region refreshui
    /// <summary>
    /// Returns true when any slot is Normal, that is, a slot whose progress bar is showing.
    /// </summary>
    public bool CheckMineState()
    {
         for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
         {
             if (PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].state == MineSlotState.Normal)
             {
                 return true;
             }
         }
        return false;
    }

    /// <summary>
    /// If any slot is Normal, every other slot is disabled and locked while the Normal slots get a
    /// looping start effect, so the open slot must be finished before another can be picked. For
    /// example, if slot 7 is Normal, the other 24 cells are locked. If no slot is Normal, every
    /// cell is unlocked and its effect is stopped.
    /// </summary>
    public void RefeshMineState()
    {
        if (CheckMineState())
        {
            for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
            {
                if (PluginSingleton<AdventureMineMgr>.Instance.mineSlots[i].state != MineSlotState.Normal)
                {
                    mines[i].slotBtn.isEnabled = false;
                    mines[i].sptLock.gameObject.SetActive(true);
                }
                else
                {
                    mines[i].slotBtn.isEnabled = true;
                    mines[i].sptLock.gameObject.SetActive(false);
                    UINormalEffect.BeginEffect(this, "UI_MineStart", mines[i].effectGo, 0f, 10000, true);
                }
            }
        }
        else
        {
            for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineSlots.Count; i++)
            {
                mines[i].slotBtn.isEnabled = true;
                mines[i].sptLock.gameObject.SetActive(false);
                UINormalEffect.StopEffect(mines[i].effectGo);
            }
        }        
    }
    
    //_delegate放终点
    public void PlayFlyEffect(GameObject _from, GameObject _to, EventDelegate.Callback _delegate = null)
    {
        // Uses the scene object named "FlyEffect", which GameObject.Find only returns while it is
        // active. Both world positions are converted into the window root's local space, because
        // the tween moves localPosition. The move lasts 1 second under a 2-second particle effect.
        // The callback is added as one-shot, so it runs once on arrival.
        GameObject go = GameObject.Find("FlyEffect");
        go.transform.localPosition = uiPrefab.transform.InverseTransformPoint(_from.transform.position);
        //粒子特效播放
        var eff = UINormalEffect.BeginEffect(this, "UI_MineMysterious_0", go, 0f, 2f, true);

        TweenPosition tweenPos = TweenPosition.Begin(go, 1f, uiPrefab.transform.InverseTransformPoint(_to.transform.position));
        if (_delegate != null)
        {
            EventDelegate.Add(tweenPos.onFinished, _delegate, true);
        }
    }
    #endregion

    #region Handler Message
    // 挖矿返回
    private void S2012_MineCave_DigMine(NetworkPacket _msg)
    {
        // On success, the slot is rebuilt from the packet and only that cell is redrawn. If the
        // dig finished the slot, the handler updates its quality counter, stops the start effect,
        // drops any reward, plays the end effect and blocks input. Otherwise it plays the progress
        // effect and drops any reward. MineDigCountOut opens the buy window; the shown code
        // ignores any other result.
        var data = _msg.GetPacketData<S_MineCave_DigMine.data>();
        if (data.result == GeneralErrorResult.Success)
        {
            MineSlot mine = new MineSlot();
            mine.SetData(data.slot);
            RefreshMineSlot(mine);
            if (mine.state == MineSlotState.Mined)
            {
                // 状态变为已开采
                RefreshProduce(mine.quality);
                UINormalEffect.StopEffect(mines[mine.slotId].effectGo);
                if (data.prizes.Count != 0)
                {
                    mines[mine.slotId].SetGetReward(RefReward.GetRewardList(data.prizes), data.criticalNum);
                }
                SoundManager.instance.PlaySound("UI_MineEnd", 0);
                var ef = UINormalEffect.BeginEffect(this, "UI_MineEnd", mines[mine.slotId].parent, 0f, 1f, true);
                // The collider blocks input until the reward window closes. If there are no prizes,
                // it is turned off when the end effect finishes.
                boxcollider.SetActive(true);
                // When the end effect finishes with no prizes, input is unblocked. With prizes and
                // no secret opening, the reward window opens and closing it unblocks input. When
                // the secret cave opens, the reward window comes from the chain below instead.
                EventDelegate.Set(ef.OnFinished, () => 
                {
                    if (data.prizes.Count == 0)
                        boxcollider.SetActive(false);
                    if(data.prizes.Count != 0)
                        if (!data.isOpenSecret)
                        {
                            BaseWindowWrapper<GetRewardWindow>.Open();
                            BaseWindowWrapper<GetRewardWindow>.instance.SetData(RefReward.GetRewardList(data.prizes));
                            EventDelegate.Set(BaseWindowWrapper<GetRewardWindow>.instance.OnCloseCallBack, () => 
                            {
                                boxcollider.SetActive(false);
                            });
                        }
                });

                // Counted up here one dig at a time, while RefreshMineSlotList recounts it from
                // scratch. At 25, the reset button is highlighted unless the VIP tier already has
                // the top reset allowance.
                digFinishNum++;
                //当前挖掘的数量等于25时，弹出高亮提示
                if (digFinishNum == Max_Mine_Count)
                {
                    RefVIP mineInfor = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
                    if (mineInfor.ResetMineCaveTimes != RefVIP.GetRefVIPInfo(RefVIP.vip.Count - 1).ResetMineCaveTimes)
                    {
                        UINormalEffect.BeginEffect(this, "UI_GuideCircle", resetBtn.gameObject, 0f, 10000, true);
                    }
                }
            }
            else
            {
                SoundManager.instance.PlaySound("UI_MineProcess", 0);
                UINormalEffect.BeginEffect(this, "UI_MineProcess", mines[mine.slotId].parent, 0f, 2f, true);
                if (data.prizes.Count != 0)
                {
                    // 未完成矿洞，播放产出飞行
                    mines[mine.slotId].SetGetReward(RefReward.GetRewardList(data.prizes), data.criticalNum);
                }
            }
            // 矿脉状态
            RefeshMineState();
            // 重置按钮
            RefreshResetBtn();

            // 开启神秘矿洞 有产出 弹出获得面板 播放神秘矿洞高亮 播放产出飞行到神秘矿洞
            if (data.isOpenSecret)
            {
                // A chain of steps: an effect flies from the cell to the mystery button, a burst
                // plays there, then a looping glow starts and, if there are prizes, the reward
                // window opens and unblocks input when closed.
                PlayFlyEffect(mines[mine.slotId].parent.gameObject, mysBtn.gameObject, () =>
                {
                    var eff = UINormalEffect.BeginEffect(this, "UI_MineMysterious_1", mysBtn.gameObject, 0f, 1f, true);
                    EventDelegate.Set(eff.OnFinished, () => 
                    {
                        UINormalEffect.BeginEffect(this, "UI_MineMysterious_2", mysBtn.gameObject, 0f, 10000, true);
                        if(data.prizes.Count != 0)
                        {
                            BaseWindowWrapper<GetRewardWindow>.Open();
                            BaseWindowWrapper<GetRewardWindow>.instance.SetData(RefReward.GetRewardList(data.prizes));
                            EventDelegate.Set(BaseWindowWrapper<GetRewardWindow>.instance.OnCloseCallBack, () =>
                            {
                                boxcollider.SetActive(false);
                            });
                        }
                    });
                });
            }
        }
        else if (data.result == GeneralErrorResult.MineDigCountOut)
        {
            BaseWindowWrapper<MineBuyWindow>.Open();
        }
    }

    // 重置矿脉返回
    private void S2013_MineCave_ResetCave(NetworkPacket _msg)
    {
        var data = _msg.GetPacketData<S_MineCave_ResetCave.data>();
        if (data.result == GeneralErrorResult.Success)
        {
            // Index 12 is the middle of the 0 to 24 range. Only success is handled; the grid
            // redraw itself is done by S2014_MineCave_DigPenalUpdate.
            UINormalEffect.BeginEffect(this, "UI_MineReset", mines[12].parent, 0f, 2f, true);
        }
    }

    // 挖矿惩罚刷新 矿洞矩阵刷新
    private void S2014_MineCave_DigPenalUpdate(NetworkPacket _msg)
    {
        // Full redraw of the grid. RefreshMineSlotList runs first because it recounts the
        // digFinishNum checked below. With all 25 slots mined, the reset button is highlighted
        // unless the VIP tier is already at the top allowance, and the handler returns. Otherwise
        // the highlight is stopped.
        RefreshMineSlotList();
        RefreshProduce();
        RefeshMineState();
        RefreshResetBtn();
        if (digFinishNum == Max_Mine_Count)
        {
            RefVIP mineInfor = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
            if (mineInfor.ResetMineCaveTimes != RefVIP.GetRefVIPInfo(RefVIP.vip.Count - 1).ResetMineCaveTimes)
            {
                UINormalEffect.BeginEffect(this, "UI_GuideCircle", resetBtn.gameObject, 0f, 10000, true);
            }
            return;
        }
        UINormalEffect.StopEffect(resetBtn.gameObject);
    }

    // 重置次数
    private void S2015_MineCave_ResetNumUpdate(NetworkPacket _msg)
    {
        // The packet body is not read; the label takes resetNum from AdventureMineMgr.
        RefreshResetNum();
    }

    // 挖矿次数
    private void S2016_MineCave_DigNumUpdate(NetworkPacket _msg)
    {
        // The packet body is not read; the count comes from AdventureMineMgr.
        RefreshDigNum();
    }

    // 查询神秘矿
    private void S2017_MineCave_QuerySecretCaveMiniInfo(NetworkPacket _msg)
    {
        var data = _msg.GetPacketData<S_MineCave_QuerySecretCaveMiniInfo.data>();
        if (data.result == GeneralErrorResult.Success)
        {
            // secretNum is taken from AdventureMineMgr rather than from the packet data.
            secretNum = PluginSingleton<AdventureMineMgr>.Instance.secretMineDigNum;
            RefreshSecretMine();
        }

    }

  
    #endregion
}
