/*
 * Shows a scrolling list of dream-gift offers, filtered by one of three tabs, using row widgets
 * cloned from a hidden prefab. OnInitUIControlLogic wires the scroll panel, the table and the tab
 * buttons. OnPreOpen registers two network handlers and a window message, and OnPreClose removes
 * them again. OnOpen picks the starting tab and fills the list. RefreshWindow filters and sorts
 * the gift list held by ActivityMgr and binds each entry to a DeramGiftGroup row, which shows
 * title, quota, price and time and opens the buy window when clicked. Server replies rebuild the
 * whole list, while OnUpdateDreamGift rebinds only the visible row with the same aId.
 */
using Protocols;
using core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityDreamGift : ActivitySubWindow
{
    /// <summary>
    /// 筛选类型
    /// </summary>
    public enum ETabType
    {
        /// <summary>
        /// None means no tab has been chosen yet; OnOpen turns it into Recommend, and RefreshWindow
        /// matches no gift for it.
        /// </summary>
        None,
        Recommend,
        Limit,         // 限时购
        Permanent,     // 永久购
    }

    /// <summary>
    /// One list row; InitGroup must run on the cloned row object before SetGroupValue, because
    /// SetGroupValue writes to the labels and sprites that InitGroup looks up.
    /// </summary>
    public class DeramGiftGroup : UIGroup
    {
        public UILabelEx lblTitle;
        public UILabelEx lblTime;
        public UILabelEx lblLimit;
        public UILabelEx lblPrice;
        public UISprite sptIcon;
        public UISprite itemQuality;
        public DreamGiftInfo gift;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            // Adds an event trigger to the row root if it has none, and keeps it as groupButton.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
            lblTitle = _parent.GetChildControl<UILabelEx>("Lbl_Tittle");
            lblTime  = _parent.GetChildControl<UILabelEx>("Lbl_Time");
            lblLimit = _parent.GetChildControl<UILabelEx>("Lbl_Limit");
            lblPrice = _parent.GetChildControl<UILabelEx>("Lbl_Price");
            sptIcon  = _parent.GetChildControl<UISprite>("Prefab_Item/Spt_Item");
            itemQuality = _parent.GetChildControl<UISprite>("Prefab_Item/Spt_Quality");
        }

        /// <summary>
        /// The row stores the new gift first; if the popup gift or its reward item cannot be found,
        /// it returns before any label changes, so the row keeps showing the old values.
        /// </summary>
        public void SetGroupValue(DreamGiftInfo _gift)
        {
            gift = _gift;

            RefUniformItem popUpGift = RefUniformItem.GetRef(gift.rechargeData.popupGiftID);
            if (null == popUpGift) return;
            RefItem reward = RefItem.GetRefItem(popUpGift.ItemID);
            if (null == reward) return;

            lblTitle.text = GameMessage.GetLang(_gift.rechargeData.title);
            RefIcon.SetSprite(sptIcon, _gift.rechargeData.rechargeIcon);
            RefIcon.SetSprite(itemQuality, PluginSingleton<GeneralDefine>.Instance.GetQualityIcon(reward.Quality));

            string msgTag = string.Empty;
            bool limit = (_gift.giftLable == DGActivityInfo.GiftLabel.LimitTime);
            // The off-sale text is built for every gift, but it is shown only when the gift is
            // labelled LimitTime.
            string _offTime = GameMessage.GetLang("DreamGiftOffSale" 
                , _gift.offSaleTime.Month
                , _gift.offSaleTime.Day
                ,_gift.offSaleTime.Hour
                );
            // Normal gifts hide the time label unless they are time-limited; Daily and Week gifts
            // always show it, with either the off-sale time or a reset notice. Any other type
            // leaves msgTag empty and lblTime untouched.
            switch (_gift.giftType)
            {
                case DGActivityInfo.GiftType.Normal:
                    msgTag = "DreamGiftLimit_Normal";
                    lblTime.gameObject.SetActive(limit);
                    lblTime.text = limit ? _offTime : string.Empty;
                    break;
                case DGActivityInfo.GiftType.Daily:
                    msgTag = "DreamGiftLimit_Daily";
                    lblTime.gameObject.SetActive(true);
                    lblTime.text = limit ? _offTime : GameMessage.GetLang("DreamGiftDailyReset");
                    break;
                case DGActivityInfo.GiftType.Week:
                    msgTag = "DreamGiftLimit_Week";
                    lblTime.gameObject.SetActive(true);
                    lblTime.text = limit ? _offTime : GameMessage.GetLang("DreamGiftWeekReset");
                    break;
            }
            // The limit label is visible only for a positive quota; the format gets quota, bought
            // and quota, so quota 3 with 1 bought passes 3, 1, 3.
            lblLimit.gameObject.SetActive((_gift.rechargeData.quota > 0));
            lblLimit.text = GameMessage.GetLang(msgTag, _gift.rechargeData.quota, _gift.rechargeData.buyedCount, _gift.rechargeData.quota);
            lblPrice.text = _gift.rechargeData.price.ToString();
            // The handler reads the gift field, so after a later SetGroupValue a click opens the
            // buy window for the newest gift.
            SetOnClickCall(() =>
            {
                BaseWindowWrapper<DreamGiftBuyWindow>.instance.OpenWindow(gift);
            });
        }
    }

    /// <summary>
    /// There is only a setter; assigning the current tab again does nothing, so clicking the active
    /// tab does not rebuild the list.
    /// </summary>
    public ETabType ViewTab
    {
        set
        {
            if (viewTab != value)
            {
                viewTab = value;
                RefreshWindow();
            }
        }
    }

    private UIToggle tgeRecommend;
    private UIToggle tgeLimit;
    private UIToggle tgePermanent;
    private UIToggle currentTab;
    private List<DeramGiftGroup> giftGroupList = new List<DeramGiftGroup>();
    private GameObject giftPrefab;
    /// <summary>
    /// OnClose does not reset this field, so the last tab chosen is restored the next time the
    /// window opens.
    /// </summary>
    private ETabType viewTab = ETabType.None;
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rewardPanel     = uiPrefab.GetChildControl<UIPanel>("UISv_GiftList/Panel");
        rewardTable     = uiPrefab.GetChildControl<UITable>("UISv_GiftList/Panel/UIGrid");
        rewardScroll    = uiPrefab.GetChildControl<UIScrollView>("UISv_GiftList/Panel");
        // Each time the table repositions, the scroll view resets, so the list goes back to its
        // start when rows change.
        rewardTable.onReposition = rewardScroll.ResetPosition;
        giftPrefab      = uiPrefab.GetChildControl<Transform>("UISv_GiftList/Prefab_Gift").gameObject;
        // The prefab is only a template for NGUITools.AddChild and stays hidden itself.
        giftPrefab.SetActive(false);

        tgeRecommend    = uiPrefab.GetChildControl<UIToggle>("Tge_Recommend");
        tgeLimit        = uiPrefab.GetChildControl<UIToggle>("Tge_TimeLimit");
        tgePermanent    = uiPrefab.GetChildControl<UIToggle>("Tge_Forever");

        // The same tab objects are fetched as buttons, so clicks switch tabs through ViewTab.
        UIButton btnRecommend   = uiPrefab.GetChildControl<UIButton>("Tge_Recommend");
        UIButton btnLimit       = uiPrefab.GetChildControl<UIButton>("Tge_TimeLimit");
        UIButton btnPermanent   = uiPrefab.GetChildControl<UIButton>("Tge_Forever");


        EventDelegate.Add(btnRecommend.onClick, () => { ViewTab = ETabType.Recommend; });
        EventDelegate.Add(btnLimit.onClick, () => { ViewTab = ETabType.Limit; });
        EventDelegate.Add(btnPermanent.onClick, () => { ViewTab = ETabType.Permanent; });
        subUIPanels.Add(rewardPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // The red-point request naming LastDayReddot is sent only while that daily value is still
        // zero.
        if (PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.LastDayReddot)==0)
        {
            PluginSingleton<ActivityMgr>.Instance.Send_C3001_ClientRedPoint(DailyRefresh_ValueType.LastDayReddot.ToString());
        }
        // These handlers are removed in OnPreClose with the same delegates, so they only run while
        // the window is open.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)EMessageCatalog.MsgCatalog12, (ushort)E12ProtoNumber.S0cfb,
            S0cfb_DreamGiftPanel);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)EMessageCatalog.MsgCatalog12, (ushort)E12ProtoNumber.S0cfc,
            S0cfc_DGRequestBuyCrystal);
        WinMsg.RegisterMsg((WinMsgType)EWindowMsgType.UpdateDreamGift, OnUpdateDreamGift);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)EMessageCatalog.MsgCatalog12, (ushort)E12ProtoNumber.S0cfb,
            S0cfb_DreamGiftPanel);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)EMessageCatalog.MsgCatalog12, (ushort)E12ProtoNumber.S0cfc,
            S0cfc_DGRequestBuyCrystal);
        WinMsg.UnregisterMsg((WinMsgType)EWindowMsgType.UpdateDreamGift, OnUpdateDreamGift);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // The field is set directly instead of through ViewTab, so the list refreshes once, at the
        // end of this method.
        if (viewTab == ETabType.None)
        {
            viewTab = ETabType.Recommend;
        }
        switch (viewTab)
        {
            case ETabType.Recommend:
                // Setting the toggle only updates its look; the list is filled by the
                // RefreshWindow call below.
                tgeRecommend.value = true;
                break;
            case ETabType.Limit:
                tgeLimit.value = true;
                break;
            case ETabType.Permanent:
                tgePermanent.value = true;
                break;
        }
        RefreshWindow();
        // This runs after the list is built: all gifts are saved, then the activity record for the
        // Gift day type is deleted.
        PluginSingleton<ActivityMgr>.Instance.SaveAllDreamGifts();
        PluginSingleton<ActivityMgr>.Instance.DelActivityRecord((byte)DaysType.Gift.GetHashCode());
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected void RefreshWindow()
    {
        //////////////////////
        ///挑选相应礼包
        List<DreamGiftInfo> rawList = PluginSingleton<ActivityMgr>.Instance.dreamGiftList;
        List<DreamGiftInfo> showList = new List<DreamGiftInfo>();
        for (int i = 0; i < rawList.Count; i++)
        {
            DreamGiftInfo gift = rawList[i];
            // A gift with a positive onSaleRemain is left out on every tab.
            if (gift.onSaleRemain > 0)
            {
                continue;
            }
            // A gift can appear both under Recommend and under the tab for its label.
            switch (viewTab)
            {
                case ETabType.Recommend:
                    if (gift.isRecommentd)
                    {
                        showList.Add(gift);
                    }
                    break;
                case ETabType.Limit:
                    if (gift.giftLable == DGActivityInfo.GiftLabel.LimitTime)
                    {
                        showList.Add(gift);
                    }
                    break;
                case ETabType.Permanent:
                    if (gift.giftLable == DGActivityInfo.GiftLabel.Permanent)
                    {
                        showList.Add(gift);
                    }
                    break;
            }
        }
        // The order comes from the comparison DreamGiftInfo itself provides.
        showList.Sort();

        for (int i = 0; i < showList.Count; i++)
        {
            DreamGiftInfo gift = showList[i];
            DeramGiftGroup group = null;
            // Rows are created only when the list grows and are never destroyed; with 5 rows and 3
            // gifts, rows 0 to 2 are rebound and rows 3 and 4 are hidden below.
            if (i >= giftGroupList.Count)
            {
                group = new DeramGiftGroup();
                group.InitGroup(NGUITools.AddChild(rewardTable.gameObject, giftPrefab));
                giftGroupList.Add(group);
            }
            group = giftGroupList[i];
            group.parent.SetActive(true);
            group.SetGroupValue(gift);
        }
        for (int i = showList.Count; i < giftGroupList.Count; i++)
        {
            giftGroupList[i].parent.SetActive(false);
        }
        // Asks the table to lay out again, which also triggers the scroll reset wired in
        // OnInitUIControlLogic.
        rewardTable.repositionNow = true;
    }

    /// <summary>
    /// Both server handlers ignore the packet and rebuild from ActivityMgr's list.
    /// </summary>
    private void S0cfb_DreamGiftPanel(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
    }

    private void S0cfc_DGRequestBuyCrystal(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
    }

    private void OnUpdateDreamGift(params object[] _objs)
    {
        // The first argument must be a DreamGiftInfo, otherwise the cast throws.
        DreamGiftInfo gift = (DreamGiftInfo)_objs[0];

        for (int i = 0; i < giftGroupList.Count; i++)
        {
            DeramGiftGroup group = giftGroupList[i];
            // Hidden rows keep a stale gift, so they are skipped. Only the first visible match is
            // rebound, and a gift that now fits the tab but has no row is not added.
            if (!group.parent.activeSelf)
            {
                continue;
            }
            if (group.gift.aId == gift.aId)
            {
                group.SetGroupValue(gift);
                break;
            }
        }
    }
}
