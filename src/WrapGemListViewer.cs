/*
 * Virtualized gem list driven by a UIWrapItem grid. RefreshListView filters and sorts the given
 * list, makes one T per gem, and resets the grid. The grid then calls UpdateScrollView to bind
 * pooled GameObjects to gems by index. Init must run first, because it wires that callback.
 * gemInfoList and gemGroupList are kept index-aligned, so one index addresses the same gem in
 * both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WrapGemListViewer<T> where T : GemBaseGroup, new()
{
    public delegate void GemGroupNotify(T _group, GemInfo _gem, int _index);

    public UIPanel uiPanel;
    public UIScrollView scrollView;
    public UIWrapItem wrapGrid;
    public GemGroupNotify ItemWrapOutEvent;
    public GemGroupNotify ItemWrapEnterEvent;
    public GemGroupNotify ItemClickEvent;
    public GemGroupNotify ItemPressEvent;

    /// <summary>
    /// Passed with each gem to every SetGroup call, so all rows are drawn against the same card.
    /// </summary>
    public CardInfo card;

    public Predicate<GemInfo> Predicate;
    public Comparison<GemInfo> Sort;

    /// <summary>
    /// After RefreshListView this is the caller's own list, so RemoveAll and Sort change that list
    /// in place.
    /// </summary>
    public List<GemInfo> gemInfoList = new List<GemInfo>();

    public List<T> gemGroupList = new List<T>();

    public List<EventDelegate> RefreshCallback = new List<EventDelegate>();

    public void Init(UIPanel _panel)
    {
        if (_panel == null)
        {
            Debug.LogError("signet列表panel不存在或查找层级错误");
            return;
        }
        uiPanel = _panel;
        wrapGrid = _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
        scrollView = _panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        wrapGrid.updateItem = UpdateScrollView;
    }
    public void RefreshListView(CardInfo _card, List<GemInfo> _infoList)
    {
        card = _card;
        gemInfoList = _infoList;
        if (Predicate != null)
        {
            // RemoveAll drops every gem for which Predicate returns true.
            gemInfoList.RemoveAll(Predicate);
        }
        if (Sort != null)
        {
            gemInfoList.Sort(Sort);
        }

        // Replaces all group objects on each refresh, one per remaining gem, so indexes line up
        // with gemInfoList again.
        gemGroupList = new List<T>();
        for (int i = 0; i < gemInfoList.Count; ++i)
        {
            T group = new T();
            gemGroupList.Add(group);
        }
        wrapGrid.allItemCount = gemInfoList.Count;
        wrapGrid.ResetPosition();

        EventDelegate.Execute(RefreshCallback);
    }
    public void RefreshItemView(GemInfo gem)
    {
        int index = gemInfoList.IndexOf(gem);
        if (index < 0)
        {
            return;
        }

        // Only rows currently bound to a GameObject, inside the visible range, are redrawn.
        // Off-screen rows are drawn when they scroll in.
        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            gemGroupList[index].SetGroup(gem, card);
        }
    }
    public T GetItemGroup(GemInfo gem)
    {
        int index = gemInfoList.IndexOf(gem);
        if (index < 0)
        {
            return null;
        }

        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            for (int i = 0; i < gemGroupList.Count; ++i)
            {
                // Matches by gemSid rather than by reference or index.
                if (gemGroupList[i].gem.gemSid == gem.gemSid)
                {
                    return gemGroupList[i];
                }
            }
        }
        return null;
    }

    private void UpdateScrollView(GameObject _group, int _oldIndex, int _curIndex)
    {
        // The grid may ask for an index past the data. Such requests are ignored.
        if (_curIndex >= gemInfoList.Count)
        {
            return;
        }

        GemInfo enterInfo = gemInfoList[_curIndex];
        T itemGroup = gemGroupList[_curIndex];
        itemGroup.InitGroup(_group);
        itemGroup.SetGroup(enterInfo, card);
        itemGroup.SetOnClickCall(() => { ClickItem(enterInfo); }, false);
        // The pooled button is reused across rows, so old press handlers are cleared before the
        // new one is added. Otherwise one press would fire for every gem the row has shown.
        itemGroup.groupButton.onPress.Clear();
        EventDelegate.Add(itemGroup.groupButton.onPress, () => { PressItem(enterInfo); });

        if (ItemWrapOutEvent != null)
        {
            // The wrap-out notice uses _oldIndex, the data index this GameObject showed before
            // being reused.
            T outItemGroup = gemGroupList[_oldIndex];
            GemInfo outInfo = gemInfoList[_oldIndex];
            ItemWrapOutEvent(outItemGroup, outInfo, _oldIndex);
        }

        if (ItemWrapEnterEvent != null)
        {
            ItemWrapEnterEvent(itemGroup, enterInfo, _curIndex);
        }
    }

    public void ClickItem(GemInfo _info)
    {
        int index = gemInfoList.IndexOf(_info);
        if (ItemClickEvent != null)
        {
            // If IndexOf returns -1, the indexer throws and the catch leaves itemGroup null. The
            // handler is then called with a null group and index -1.
            T itemGroup = null;
            try
            {
                itemGroup = gemGroupList[index];
            }
            catch
            {

            }

            ItemClickEvent(itemGroup, _info, index);
        }
    }

    public void PressItem(GemInfo _info)
    {
        int index = gemInfoList.IndexOf(_info);
        if (ItemPressEvent != null)
        {
            // Same lookup as ClickItem: a gem not in the list reaches the press handler with a
            // null group and index -1.
            T itemGroup = null;
            try
            {
                itemGroup = gemGroupList[index];
            }
            catch
            {

            }

            ItemPressEvent(itemGroup, _info, index);
        }
    }

    private static int SortItem(GemInfo x, GemInfo y)
    {
        int result = 0;
        return result;
    }
}
