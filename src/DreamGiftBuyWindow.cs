/*
 * Shows one dream gift for purchase and sends its buy request. OpenWindow stores the gift before
 * opening, and OnOpen calls RefreshWindow. RefreshWindow looks up the gift's item references and
 * fills the name, icon, quality border, time and limit labels, price, contents list and
 * description. OnSureBuy closes the window, then refuses gifts that are past their sale time or
 * purchase quota before asking the activity manager to start the purchase.
 */
using UnityEngine;

public class DreamGiftBuyWindow : BaseWindowWrapper<DreamGiftBuyWindow>
{
	private UISprite sptIcon;

	private UISprite itemQuality;

	private UILabelEx lblGiftName;

	private UILabelEx lblLimit;

	private UILabelEx lblTime;

	private UILabelEx lblDesc;

	private UILabelEx lblPrice;

	private DreamGiftInfo gift;

	private WrapItemListViewer itemViewer = new WrapItemListViewer();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		UIButton childControl = uiPrefab.GetChildControl<UIButton>("Btn_Close");
		EventDelegate.Set(childControl.onClick, Close);
		UIButton childControl2 = uiPrefab.GetChildControl<UIButton>("Btn_Get");
		EventDelegate.Set(childControl2.onClick, OnSureBuy);
		sptIcon = uiPrefab.GetChildControl<UISprite>("Prefab_Item/Spt_Item");
		itemQuality = uiPrefab.GetChildControl<UISprite>("Prefab_Item/Spt_Border");
		lblGiftName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
		lblLimit = uiPrefab.GetChildControl<UILabelEx>("Lbl_Number");
		lblTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
		lblDesc = uiPrefab.GetChildControl<UILabelEx>("Container_ChestDesc/Lbl_Introduce");
		lblDesc.text = string.Empty;
		lblPrice = uiPrefab.GetChildControl<UILabelEx>("Btn_Get/Lbl_Content");
		itemViewer.Init(uiPrefab.GetChildControl<UIPanel>("Container_ChestDesc/Panel"));
		itemViewer.Sort = null;
		subUIPanels.Add(itemViewer.itemPanel);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		RefreshWindow();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	public void OpenWindow(DreamGiftInfo _gift)
	{
		// The gift must be set before Open, since OnOpen reads it through RefreshWindow.
		gift = _gift;
		Open();
	}

	private void RefreshWindow()
	{
		// A null gift, a missing uniform-item reference or a missing item reference returns early,
		// leaving every label as it was from the previous open.
		if (gift == null)
		{
			return;
		}
		RefUniformItem refUniformItem = RefUniformItem.GetRef(gift.rechargeData.popupGiftID);
		if (refUniformItem == null)
		{
			return;
		}
		RefItem refItem = RefItem.GetRefItem(refUniformItem.ItemID);
		if (refItem == null)
		{
			return;
		}
		lblGiftName.text = GameMessage.GetLang(gift.rechargeData.title);
		RefIcon.SetSprite(sptIcon, gift.rechargeData.rechargeIcon);
		RefIcon.SetSprite(itemQuality, PluginSingleton<GeneralDefine>.Instance.GetQualityIcon(refItem.Quality));
		string text = string.Empty;
		// onSale picks between the off-sale time and a reset notice; lang formats the month, day
		// and hour of offSaleTime.
		bool onSale = gift.giftLable == core.DGActivityInfo.GiftLabel.DGGL_Sell;
		string lang = GameMessage.GetLang("DreamGiftOffSale", gift.offSaleTime.Month, gift.offSaleTime.Day, gift.offSaleTime.Hour);
		switch (gift.giftType)
		{
		// Normal gifts show the time label only while on sale. Daily and weekly gifts always show
		// it: the off-sale time while on sale, their reset notice otherwise. Any other gift type
		// leaves text empty and the time label unchanged.
		case core.DGActivityInfo.GiftType.DGGT_Normal:
			text = "DreamGiftLimit_Normal";
			lblTime.gameObject.SetActive(onSale);
			lblTime.text = ((!onSale) ? string.Empty : lang);
			break;
		case core.DGActivityInfo.GiftType.DGGT_Daily:
			text = "DreamGiftLimit_Daily";
			lblTime.gameObject.SetActive(true);
			lblTime.text = ((!onSale) ? GameMessage.GetLang("DreamGiftDailyReset") : lang);
			break;
		case core.DGActivityInfo.GiftType.DGGT_Weekly:
			text = "DreamGiftLimit_Week";
			lblTime.gameObject.SetActive(true);
			lblTime.text = ((!onSale) ? GameMessage.GetLang("DreamGiftWeekReset") : lang);
			break;
		}
		// A quota of 0 hides the limit label, but the text is still formatted with quota,
		// buyedCount and quota.
		lblLimit.gameObject.SetActive(gift.rechargeData.quota > 0);
		lblLimit.text = GameMessage.GetLang(text, gift.rechargeData.quota, gift.rechargeData.buyedCount, gift.rechargeData.quota);
		lblPrice.text = gift.rechargeData.price.ToString();
		System.Collections.Generic.List<RewardStruct> list = new System.Collections.Generic.List<RewardStruct>();
		// Only precious boxes list contents, taken from their first reward entry; for other items
		// the viewer is given an empty list.
		if (refUniformItem.ItemType == PrizeType.FS_precious_box && refItem.RewardList.Count > 0)
		{
			list = RefReward.GetRewardList(refItem.RewardList[0], null);
		}
		itemViewer.RefreshListView(list);
		// Item tips are attached to each wrap card only after the list has been rebuilt.
		for (int i = 0; i < itemViewer.wrapCardList.Count; i++)
		{
			itemViewer.wrapCardList[i].UseItemTips(UIWidget.Pivot.Top);
		}
		lblDesc.text = GameMessage.GetLang(gift.rechargeData.activitieContent, gift.rechargeData.monthCardRemainDay, gift.rechargeData.dailyCrystals);
	}

	private void OnSureBuy()
	{
		// The window closes before the checks run, so a refused purchase still closes it and shows
		// only a notice.
		Close();
		if (gift.offSaleRemain <= 0)
		{
			GameMessage.ShowSystemNoticeEx("DreamGiftOffSaleTip");
			return;
		}
		// With a quota of 0, a buyedCount of 0 already meets the limit, so such gifts are refused
		// here.
		if (gift.rechargeData.buyedCount >= gift.rechargeData.quota)
		{
			GameMessage.ShowSystemNoticeEx("DreamGiftBuyTimeLimit");
			return;
		}
		string productId = "PRODUCT_ID_PLACEHOLDER";
		int payChannel = 1;
		PluginSingleton<ActivityMgr>.Instance.Send_C0cfc_DGRequestBuyCrystal(gift.aId, gift.rechargeData.ID, productId, "RUGoogleForAndroid", gift.rechargeData.activity, payChannel);
	}
}
