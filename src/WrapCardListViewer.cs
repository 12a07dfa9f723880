/*
 * Generic recycled list of cards shown through groups of type T. RefreshListView picks a source
 * list by viewCardType and keeps cards matching the element, camp and combat filters. It then
 * drops cards matched by Predicate, applies Sort, creates one T per remaining card, sets the grid
 * count and resets the position. As the grid reuses objects, UpdateScrollView binds group i to the
 * object, sets its click handler and raises the out and enter events. Lookups that return a group
 * only succeed for indices inside the grid's FirstItemIndex to LastItemIndex window. Init must run
 * before any refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary> 卡牌选择界面的控制类，负责控制卡牌选择的复用滑动列表，当前以集中式生成布局(可以继承扩展该类改为分布式布局) </summary>
public class WrapCardListViewer<T> where T : UIBaseCardGroup, new()
{
	public UIPanel	cardListPanel;
	public UIScrollView	scrollView;
	public UIWrapItem	wrapGrid;
	private ElementType	toggleElementType;
	private CampType	toggleCampType;
	private CombatType	toggleCombatType;
	public OwnCardType	viewCardType;

	public WrapCardListViewer<T>.CardGroupNotify	ItemWrapOutEvent;
	public WrapCardListViewer<T>.CardGroupNotify	ItemWrapEnterEvent;
	public WrapCardListViewer<T>.CardGroupNotify	ItemClickEvent;
	/// <summary>
	/// Cards for which this returns true are removed from the list, not kept.
	/// </summary>
	public Predicate<CardInfo>	Predicate;
	public Comparison<CardInfo>	Sort;

	public List<CardInfo>	wrapData	= new List<CardInfo>();
	public List<T>			wrapCardList	= new List<T>();

	/// <summary> 元素筛选属性 </summary>
	public ElementType ToggleElementType
	{
		// Only a changed value triggers RefreshListView, so assigning the current value does
		// nothing; the setters therefore also need Init to have run.
		set
		{
			if (toggleElementType != value)
			{
				toggleElementType = value;
				RefreshListView();
			}
		}
	}
	/// <summary> 阵营筛选属性 </summary>
	public CampType ToggleCampType
	{
		set
		{
			if (toggleCampType != value)
			{
				toggleCampType = value;
				RefreshListView();
			}
		}
	}
	/// <summary> 兵种筛选属性 </summary>
	public CombatType ToggleCombatType
	{
		set
		{
			if (toggleCombatType != value)
			{
				toggleCombatType = value;
				RefreshListView();
			}
		}
	}
	/// <summary> 初始化外部加载的卡牌列表，这里要求卡牌列表有一定符合的结构才能完成查找 </summary>
	public void Init(UIPanel _panel)
	{
		if (_panel == null)
		{
			Debug.LogError("卡牌列表panel不存在或查找层级错误");
			return;
		}
		cardListPanel	= _panel;
		wrapGrid	= _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
		scrollView	= _panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
		wrapGrid.updateItem = this.UpdateScrollView;
	}

	/// <summary> 刷新列表数据 加载界面时应该调用 </summary>
	public void RefreshListView()
	{
		wrapData = new List<CardInfo>();
		List<CardInfo> _sourceData = new List<CardInfo>();
		switch (viewCardType)
		{
			case OwnCardType.ListCard:
				_sourceData.AddRange(PluginSingleton<CardListMgr>.Instance.cardList);
				break;
			case OwnCardType.MercenaryCard:
				_sourceData.AddRange(PluginSingleton<GuildMercenaryMgr>.Instance.mercenaryList);
				break;
			case OwnCardType.AllCard:
				_sourceData.AddRange(PluginSingleton<GuildMercenaryMgr>.Instance.selfMercenaryList);
				_sourceData.AddRange(PluginSingleton<GuildMercenaryMgr>.Instance.mercenaryList);
				break;
			// _cardList ends up referring to CardListMgr's own list, so the sort reorders that
			// list too. After the sort, only the first card per cardData.ID is kept. Then every
			// non-awakened card whose ConnectionID is among the kept IDs is removed. For example,
			// with kept IDs 10 and 11 and card 11 unawakened with ConnectionID 10, card 11 is
			// dropped.
			case OwnCardType.RestrainCard:
				List<int> _listID = new List<int>();
				List<CardInfo> _cardList = new List<CardInfo>();
				_cardList = PluginSingleton<CardListMgr>.Instance.cardList;
				_cardList.Sort(CardInfo.CompareCard);
				foreach (CardInfo _card in _cardList)
				{
					if (!_listID.Contains(_card.cardData.ID))
					{
						_listID.Add(_card.cardData.ID);
						_sourceData.Add(_card);
					}
				}
				foreach (CardInfo _card in _cardList)
				{
					if (!_card.cardData.IsAwaken && _listID.Contains(_card.cardData.ConnectionID))
					{
						_sourceData.Remove(_card);
					}
				}
				break;
			case OwnCardType.StrArenaCard:
				_sourceData.AddRange(PluginSingleton<LadderArenaMgr>.Instance.selectFreeCard);
				_sourceData.AddRange(PluginSingleton<CardListMgr>.Instance.cardList);
				break;
			// Writes the tower progress HP onto each card whose sId matches an entry in the tower
			// progress.
			case OwnCardType.TowerCard:
				List<CardInfo> Tcards = new List<CardInfo>();
				Tcards.AddRange(PluginSingleton<CardListMgr>.Instance.cardList);
				for (int i = 0; i < Tcards.Count; i++)
				{
					for (int j = 0; j < Singleton<ActivityTowerMgr>.Instance.progressInfo.card.Count; j++)
					{
						if (Singleton<ActivityTowerMgr>.Instance.progressInfo.card[j].sId == Tcards[i].sId)
						{
							Tcards[i].cardHp = Singleton<ActivityTowerMgr>.Instance.progressInfo.card[j].cardHP;
						}
					}
				}
				_sourceData.AddRange(Tcards);
				break;
			case OwnCardType.BalanceArenaAtkMAP:
				
				_sourceData.AddRange(PluginSingleton<BalanceArenaMgr>.Instance.AtkViewShowList());
				break;
			case OwnCardType.BalanceArenaDefMAP:
				
				_sourceData.AddRange(PluginSingleton<BalanceArenaMgr>.Instance.DefViewShowList());
				break;
			default:
				_sourceData.AddRange(PluginSingleton<CardListMgr>.Instance.cardList);
				break;
		}
		// A filter set to its none value (ET_NONE, Null, NONE) accepts every card. For example,
		// element ET_NONE with a camp set keeps only cards of that camp.
		foreach (CardInfo _card in _sourceData)
		{
			if (RefCard.GetAttachType(_card.cardData.ElementID) == toggleElementType || toggleElementType == ElementType.ET_NONE)
			{
				if (_card.cardData.CampType == toggleCampType || toggleCampType == CampType.Null)
				{
					if (_card.cardData.CombatTypeID == toggleCombatType || toggleCombatType == CombatType.NONE)
					{
						wrapData.Add(_card);
					}
				}
			}
		}

		//算法要求
		if (Predicate != null)
		{
			wrapData.RemoveAll(Predicate);
		}
		if (Sort != null)
		{
			wrapData.Sort(Sort);
		}
		//实例化卡牌对象
		wrapCardList = new List<T>();
		for (int i = 0; i < wrapData.Count; ++ i)
		{
			var _setCard = new T();
			wrapCardList.Add(_setCard);
		}
		//设置界面数量
		wrapGrid.allItemCount = wrapData.Count;
		wrapGrid.ResetPosition();
	}
	/// <summary> 核心更新方法 </summary>
	private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
	{
		if (_curIndex >= wrapData.Count)
		{
			return;
		}
		T _enterCardGroup = wrapCardList[_curIndex];
		CardInfo _enterCard = wrapData[_curIndex];
		_enterCardGroup.InitGroup(_item);
		_enterCardGroup.SetCardGroupValue(_enterCard);
		// The closure captures this index's card, so a click always reports the card shown at the
		// time it was bound.
		_enterCardGroup.SetOnClickCall(delegate () { ClickItem(_enterCard); });

		// 交出该项目中的控制
		if (ItemWrapOutEvent != null)
		{
			var _outGroup = wrapCardList[_oldIndex];
			var _outCard = wrapData[_oldIndex];
			ItemWrapOutEvent(_outGroup, _outCard, _oldIndex);
		}
		// 交换到新项目的控制
		if (ItemWrapEnterEvent != null)
		{
			ItemWrapEnterEvent(_enterCardGroup, _enterCard, _curIndex);
		}
	}
	/// <summary> 刷新列表中对应属性的卡牌 </summary>
	public void RefreshCardView(CardInfo _card)
	{
		int _index = wrapData.IndexOf(_card);
		if (_index < 0)
		{
			return;
		}
		// LastItemIndex is exclusive here; cards outside the window are skipped with no update or
		// event.
		if (_index >= wrapGrid.FirstItemIndex && _index < wrapGrid.LastItemIndex)
		{
			wrapCardList[_index].SetCardGroupValue(_card);
			wrapCardList[_index].SetOnClickCall(delegate () { ClickItem(_card); });
			if (ItemWrapEnterEvent != null)
			{
				ItemWrapEnterEvent(wrapCardList[_index], _card, _index);
			}
		}
	}
	/// <summary>
	/// Finds the card's index, then scans the groups for one holding the same card; returns null if
	/// the card is absent or outside the window.
	/// </summary>
	public T GetCardGroup(CardInfo _card)
	{
		int _index = wrapData.IndexOf(_card);
		if (_index < 0)
		{
			return null;
		}
		if (_index >= wrapGrid.FirstItemIndex && _index < wrapGrid.LastItemIndex)
		{
			for (int i = 0; i < wrapCardList.Count; i++)
			{
				if (wrapCardList[i].card == _card)
				{
					return wrapCardList[i];
				}
			}
		}
		return null;
	}
	public T GetCardGroupByID(CardInfo _card)
	{
		int _index = -1;
		// Matches on BalanceArenaTeamfreeId and does not stop early, so the last match wins.
		// Matches at indices 2 and 5 give 5.
		for (int i = 0; i < wrapData.Count; i++)
		{
			if (_card != null && _card.BalanceArenaTeamfreeId == wrapData[i].BalanceArenaTeamfreeId)
			{
				_index = i;
			}
		}

		if (_index < 0)
		{
			return null;
		}
		if (_index >= wrapGrid.FirstItemIndex && _index < wrapGrid.LastItemIndex)
		{
			for (int i = 0; i < wrapCardList.Count; i++)
			{

				if (wrapCardList[i].card == wrapData[_index])
				{
					return wrapCardList[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Only a group currently inside the window gets the icon; otherwise the call is a no-op.
	/// </summary>
	public void SetCheckSprite(CardInfo _card, string _iconID)
	{
		T _groud = GetCardGroup(_card);
		if (_groud != null)
		{
			_groud.SetCheckSprite(_iconID);
		}
	}
	public void SetCheckSpriteByID(CardInfo _card, string _iconID)
	{
		T _groud = GetCardGroupByID(_card);
		if (_groud != null)
		{
			_groud.SetCheckSprite(_iconID);
		}
	}
	/// <summary>
	/// When the card is not in wrapData the index is -1. The indexer throws, the catch leaves the
	/// group null, and the click event still fires with -1.
	/// </summary>
	public void ClickItem(CardInfo _card)
	{
		// 找到选中的目标签
		var _index = wrapData.IndexOf(_card);
		if (ItemClickEvent != null)
		{
			T _group = null;
			try
			{
				_group = wrapCardList[_index];
			}
			catch{}
			ItemClickEvent(_group, _card, _index);
		}
	}

	public delegate void CardGroupNotify(T _group, CardInfo _card, int _index);
}
