/*
 * Drives a recycled scrolling list of friend entries. Init finds the wrap grid and scroll view
 * under a panel and registers UpdateScrollView as the grid's per-item callback. RefreshListView
 * stores the data, creates one proxy per entry, sets the grid's item count and resets its
 * position. When the grid fills an item object for index i, proxy i is bound to that object and
 * filled with data entry i. Init must run first, because RefreshListView uses wrapGrid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary> 卡牌选择界面的控制类，负责控制卡牌选择的复用滑动列表，当前以集中式生成布局(可以继承扩展该类改为分布式布局) </summary>
public class KaKaoFriendListViewer
{
	public UIPanel		itemPanel;
	public UIScrollView	scrollView;
	public UIWrapItem	wrapGrid;
	public KaKaoFriendListViewer.CardGroupNotify	ItemWrapOutEvent;
	public KaKaoFriendListViewer.CardGroupNotify	ItemWrapEnterEvent;
	public KaKaoFriendListViewer.CardGroupNotify	ItemClickEvent;

    public List<core.FriendInfo.data> wrapData = new List<core.FriendInfo.data>();
	/// <summary>
	/// Parallel to wrapData: proxy i always serves data entry i, and both lists have the same
	/// length after a refresh.
	/// </summary>
	public List<KaKaoFriendInfoProxy>	wrapCardList;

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
	}
	/// <summary> 刷新列表数据 加载界面时应该调用 </summary>
    public void RefreshListView(List<core.FriendInfo.data> _itemData)
	{		
		wrapData	= _itemData;
		//实例化卡牌对象
		wrapCardList = new List<KaKaoFriendInfoProxy>();
		for (int i = 0; i < wrapData.Count; ++ i)
		{
			var _setCard = new KaKaoFriendInfoProxy();
			wrapCardList.Add(_setCard);
		}
		//设置界面数量
		wrapGrid.allItemCount = wrapData.Count;

		wrapGrid.ResetPosition();
	}
	private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
	{
		// The grid can ask for indices past the end of the data, so those calls leave the object
		// untouched.
		if (_curIndex >= wrapData.Count)
		{
			return;
		}
		KaKaoFriendInfoProxy _enterCardGroup = wrapCardList[_curIndex];
        core.FriendInfo.data friend = wrapData[_curIndex];
		_enterCardGroup.InitGroup(_item);
		_enterCardGroup.SetData(friend);

	}
	

	public delegate void CardGroupNotify(KaKaoFriendInfoProxy _group, core.FriendInfo.data _item, int _index);
}
