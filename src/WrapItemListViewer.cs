/*
 * Recycled scrolling list of reward items shown through BagItemGroup slots. Init binds the grid
 * and scroll view, hooks UpdateScrollView and installs SortItem as the default Sort.
 * RefreshListView filters and sorts the given list, creates one group per item, sets the grid
 * count and resets the position. As the grid reuses objects, each is bound to the item at its
 * index, given a click handler, and the out and enter events fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary> 卡牌选择界面的控制类，负责控制卡牌选择的复用滑动列表，当前以集中式生成布局(可以继承扩展该类改为分布式布局) </summary>
public class WrapItemListViewer
{
	public UIPanel		itemPanel;
	public UIScrollView	scrollView;
	public UIWrapItem	wrapGrid;
	public WrapItemListViewer.CardGroupNotify	ItemWrapOutEvent;
	public WrapItemListViewer.CardGroupNotify	ItemWrapEnterEvent;
	public WrapItemListViewer.CardGroupNotify	ItemClickEvent;
	public Predicate<RewardStruct>	Predicate;
	public Comparison<RewardStruct>	Sort;

	public List<RewardStruct> wrapData = new List<RewardStruct>();
	public List<BagItemGroup> wrapCardList = new List<BagItemGroup>();

	/// <summary> 初始化外部加载的卡牌列表，这里要求卡牌列表有一定符合的结构才能完成查找 </summary>
	public void Init(UIPanel _panel)
	{
		if (_panel == null)
		{
			Debug.LogError("卡牌列表panel不存在或查找层级错误");
			return;
		}
		itemPanel	= _panel;
		wrapGrid	= _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
		scrollView	= _panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
		wrapGrid.updateItem = this.UpdateScrollView;
		// Init overwrites Sort, so a custom comparison must be assigned after Init.
		Sort = SortItem;
	}
	/// <summary> 刷新列表数据 加载界面时应该调用 </summary>
    public void RefreshListView(List<RewardStruct> _itemData)
	{		
		// The caller's list instance is kept, so RemoveAll and Sort below change that same list.
		wrapData = _itemData;
		//算法要求
		if (Predicate != null)
		{
			wrapData.RemoveAll(Predicate);
		}
		if (Sort != null)
		{
			wrapData.Sort(this.Sort);
		}
		//实例化卡牌对象
		wrapCardList = new List<BagItemGroup>();
		for (int i = 0; i < wrapData.Count; ++ i)
		{
			var _setCard = new BagItemGroup();
			wrapCardList.Add(_setCard);
		}
		//设置界面数量
		wrapGrid.allItemCount = wrapData.Count;
		wrapGrid.ResetPosition();
	}

	private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
	{
		if (_curIndex >= wrapData.Count)
		{
			return;
		}
		BagItemGroup _enterCardGroup = wrapCardList[_curIndex];
		RewardStruct _enterCard = wrapData[_curIndex];
		_enterCardGroup.InitGroup(_item);
		_enterCardGroup.SetData(_enterCard);
		_enterCardGroup.SetOnClickCall(delegate () { ClickItem(_enterCard); });
		
		// 交出该项目中的控制
		if (ItemWrapOutEvent != null)
		{
			// Reports the group and item previously held at _oldIndex before the object moved to
			// _curIndex.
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
	public void RefreshItemView(RewardStruct _item)
	{
		int _index = wrapData.IndexOf(_item);
		if (_index < 0)
		{
			return;
		}
		// Only visible items are refreshed, and unlike the card viewer the click handler and enter
		// event are not redone.
		if (_index >= wrapGrid.FirstItemIndex && _index < wrapGrid.LastItemIndex)
		{
			wrapCardList[_index].SetData(_item);
		}
	}

	public BagItemGroup GetItemGroup(RewardStruct _item)
	{
		int _index = wrapData.IndexOf(_item);
		if (_index < 0)
		{
			return null;
		}
		if(_index >= wrapGrid.FirstItemIndex && _index < wrapGrid.LastItemIndex)
		{
			for (int i = 0; i < wrapCardList.Count; i++)
			{
				// Matches groups by itemData.UniformID rather than by reference; the first match
				// is returned.
				if(wrapCardList[i].itemData.UniformID == _item.UniformID)
				{
					return wrapCardList[i];
				}
			}
		}
		return null;
	}

	public void ClickItem(RewardStruct _item)
	{
		// 找到选中的目标签
		var _index = wrapData.IndexOf(_item);
		// A missing item gives index -1; the failed lookup is caught, and the event fires with a
		// null group.
		if (ItemClickEvent != null)
		{
			BagItemGroup _group = null;
			try
			{
				_group = wrapCardList[_index];
			}
			catch
			{
				_group = null;
			}
			ItemClickEvent(_group, _item, _index);
		}
	}

	/// <summary>
	/// Ascending by GetSortNum. Sort numbers 3 and 7 return -4, so the first item comes first.
	/// </summary>
	private static int SortItem(RewardStruct _lhs, RewardStruct _rhs)
	{
		return _lhs.GetSortNum() - _rhs.GetSortNum();
	}

	public delegate void CardGroupNotify(BagItemGroup _group, RewardStruct _item, int _index);
}
