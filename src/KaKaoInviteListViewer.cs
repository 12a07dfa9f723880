/*
 * Runs a recycled scrolling list of KaKaoFriend entries for inviting. Init binds the panel's wrap
 * grid and scroll view and hooks UpdateScrollView as the grid's item callback. RefreshListView or
 * SetListView replaces the data, builds one invite proxy per entry and sets the grid's item count.
 * Only RefreshListView also resets the grid's position. When the grid reuses an object for index
 * i, proxy i takes over that object and shows friend i. Init must come before either data setter,
 * since both write to wrapGrid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary> 卡牌选择界面的控制类，负责控制卡牌选择的复用滑动列表，当前以集中式生成布局(可以继承扩展该类改为分布式布局) </summary>
public class KaKaoInviteListViewer
{
	public UIPanel		itemPanel;
	public UIScrollView	scrollView;
	public UIWrapItem	wrapGrid;
	public KaKaoInviteListViewer.CardGroupNotify	ItemWrapOutEvent;
	public KaKaoInviteListViewer.CardGroupNotify	ItemWrapEnterEvent;
	public KaKaoInviteListViewer.CardGroupNotify	ItemClickEvent;

    public List<KaKaoFriend> wrapData = new List<KaKaoFriend>();
	/// <summary>
	/// Index-aligned with wrapData; each data setter rebuilds it with one new proxy per friend.
	/// </summary>
	public List<KaKaoFriendInvitProxy>	wrapCardList = new List<KaKaoFriendInvitProxy>();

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
    public void RefreshListView(List<KaKaoFriend> _itemData)
	{		
		wrapData	= _itemData;
		//实例化卡牌对象
		wrapCardList = new List<KaKaoFriendInvitProxy>();
		for (int i = 0; i < wrapData.Count; ++ i)
		{
			var _setCard = new KaKaoFriendInvitProxy();
			wrapCardList.Add(_setCard);

		}
		//设置界面数量
		wrapGrid.allItemCount = wrapData.Count;

		wrapGrid.ResetPosition();
	}
    /// <summary>
    /// Same rebuild as RefreshListView but without ResetPosition, so the grid keeps its current
    /// scroll position while the count changes.
    /// </summary>
    public void SetListView(List<KaKaoFriend> _itemData)
    {
        wrapData = _itemData;
        //实例化卡牌对象
        wrapCardList = new List<KaKaoFriendInvitProxy>();
        for (int i = 0; i < wrapData.Count; ++i)
        {
            var _setCard = new KaKaoFriendInvitProxy();
            wrapCardList.Add(_setCard);

        }
        //设置界面数量
        wrapGrid.allItemCount = wrapData.Count;

    }
    private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
	{
		// Indices at or beyond the data count are ignored, so an empty list never reads either
		// list.
		if (_curIndex >= wrapData.Count)
		{
			return;
		}
		KaKaoFriendInvitProxy _enterCardGroup = wrapCardList[_curIndex];
	    KaKaoFriend friend = wrapData[_curIndex];
		_enterCardGroup.InitGroup(_item);
        _enterCardGroup.SetData(friend);
	
	}
	

	public delegate void CardGroupNotify(KaKaoFriendInvitProxy _group, KaKaoFriend _item, int _index);
}
