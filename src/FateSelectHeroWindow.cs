/*
 * Lets the player pick a hero card for the fate draw. The list shows light cards that pass
 * PredicateCampCard, sorted by CardInfo.CompareCard, and one selection sprite moves between reused
 * list groups as cards scroll in and out. A click only stores tempCard; Go commits it to
 * CurrentCard, which broadcasts FATE_UPDATE_SELECT_HERO, requests the award list for that card and
 * closes the window. Returning asks the activity manager for fresh fate draw info.
 */
using c2g;
using UnityEngine;

public class FateSelectHeroWindow : BaseWindowWrapper<FateSelectHeroWindow>
{
	private UIButton btnClose;

	private UISprite cardSelect;

	private UIButton goBtn;

	private UILabelEx remainTime;

	private UISprite noTip;

	private WrapCardListViewer<UICardGroup> cardListViewer = new WrapCardListViewer<UICardGroup>();

	public CardInfo currentCard;

	/// <summary>
	/// Holds the clicked choice that has not yet been committed with Go.
	/// </summary>
	public CardInfo tempCard;

	public CardInfo CurrentCard
	{
		get
		{
			return currentCard;
		}
		// Broadcasts only when the reference changes, so setting the same card again sends
		// nothing.
		set
		{
			if (!object.ReferenceEquals(currentCard, value))
			{
				currentCard = value;
				WinMsg.SendMsg(WinMsgType.FATE_UPDATE_SELECT_HERO, currentCard);
			}
		}
	}

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
		EventDelegate.Set(btnClose.onClick, OnReturn);
		goBtn = uiPrefab.GetChildControl<UIButton>("Btn_Go");
		EventDelegate.Set(goBtn.onClick, OnSelectHero);
		remainTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
		noTip = uiPrefab.GetChildControl<UISprite>("Spt_NoTip");
		cardSelect = uiPrefab.GetChildControl<UISprite>("UISv_CardList/Spt_Select");
		cardListViewer.Init(uiPrefab.GetChildControl<UIPanel>("UISv_CardList/Panel"));
		cardListViewer.viewCardType = OwnCardType.OCT_Light;
		cardListViewer.Sort = CardInfo.CompareCard;
		cardListViewer.Predicate = PredicateCampCard;
		cardListViewer.ItemWrapOutEvent = CardOutListView;
		cardListViewer.ItemWrapEnterEvent = CardEnterListView;
		cardListViewer.ItemClickEvent = ClickCardGroup;
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		cardListViewer.RefreshListView();
		// Re-highlights the committed card after the list is rebuilt; RefreshStatus then updates
		// the button, remaining count and empty tip from the refreshed data.
		cardListViewer.ClickItem(currentCard);
		RefreshStatus();
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	public override void OnReturn()
	{
		base.OnReturn();
		PluginSingleton<ActivityMgr>.Instance.Send_C0cb0_FateDrawInfo();
	}

	private void RefreshStatus()
	{
		// Go is enabled only when there is a pending choice and at least one remaining draw.
		goBtn.isEnabled = tempCard != null && PluginSingleton<ActivityMgr>.Instance.remainDrawNum > 0;
		remainTime.text = GameMessage.GetLang("FateDrawRemainTime", PluginSingleton<ActivityMgr>.Instance.remainDrawNum);
		noTip.gameObject.SetActive(cardListViewer.wrapData.Count == 0);
	}

	public void OnSelectHero()
	{
		CurrentCard = tempCard;
		PluginSingleton<ActivityMgr>.Instance.Send_C0cad_RequestFateAwardList(CurrentCard.sId, false, false);
		DoClose();
	}

	private void CardOutListView(UICardGroup _group, CardInfo _card, int _index)
	{
		// List groups are reused while scrolling, so the sprite follows currentCard: it is hidden
		// when that card leaves, reparented when it enters, and hidden when another card enters
		// the group that held it.
		if (object.ReferenceEquals(_card, currentCard))
		{
			cardSelect.gameObject.SetActive(false);
		}
	}

	private void CardEnterListView(UICardGroup _group, CardInfo _card, int _index)
	{
		if (object.ReferenceEquals(_card, currentCard))
		{
			cardSelect.transform.parent = _group.parent.transform;
			cardSelect.transform.localPosition = Vector3.zero;
			cardSelect.gameObject.SetActive(true);
		}
		else if (cardSelect.transform.parent == _group.parent.transform)
		{
			cardSelect.gameObject.SetActive(false);
		}
	}

	private void ClickCardGroup(UICardGroup _group, CardInfo _card, int _index)
	{
		// A click outside FirstItemIndex to LastItemIndex minus one clears the pending choice and
		// hides the sprite.
		if (_index >= cardListViewer.wrapGrid.FirstItemIndex && _index < cardListViewer.wrapGrid.LastItemIndex)
		{
			cardSelect.gameObject.SetActive(true);
			cardSelect.transform.parent = _group.parent.transform;
			cardSelect.transform.localPosition = Vector3.zero;
			tempCard = _card;
		}
		else
		{
			cardSelect.gameObject.SetActive(false);
			tempCard = null;
		}
		goBtn.isEnabled = tempCard != null && PluginSingleton<ActivityMgr>.Instance.remainDrawNum > 0;
	}

	private bool PredicateCampCard(CardInfo _card)
	{
		return _card.cardData.StarLevel[1] < 7;
	}
}
