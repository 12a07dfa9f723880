/*
 * Generic wrapped list for any group type T1 that is a UIGroup and an IDataViewer of T2.
 * RefreshListView filters the data, sorts it, builds one T1 per item and resets the grid. The
 * grid's updateItem callback, wired in Init, then binds pooled GameObjects through InitGroup and
 * SetGroupValue. wrapData and wrapGroupList stay index-aligned, and callers learn of changes
 * through the wrap-out, wrap-enter and click actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WrapGroupListViewer<T1, T2> where T1 : UIGroup, IDataViewer<T2>, new()
{
    public UIPanel itemPanel;
    public UIScrollView scrollView;
    public UIWrapItem wrapGrid;
    public Action<T1, T2, int> ItemWrapOutEvent;
    public Action<T1, T2, int> ItemWrapEnterEvent;
    public Action<T1, T2, int> ItemClickEvent;

    public Predicate<T2> Predicate;
    public Comparison<T2> Sort;

    public List<T2> wrapData = new List<T2>();

    public List<T1> wrapGroupList = new List<T1>();

    public List<EventDelegate> RefreshCallback = new List<EventDelegate>();

    public void Init(UIPanel _panel)
    {
        if (_panel == null)
        {
            Debug.LogError("列表panel不存在或查找层级错误");
            return;
        }
        itemPanel = _panel;
        wrapGrid = _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
        scrollView = _panel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        wrapGrid.updateItem = UpdateScrollView;
    }

    public void RefreshListView(List<T2> _dataList)
    {
        // Keeps the caller's list, so filtering and sorting change it in place.
        wrapData = _dataList;
        if (Predicate != null)
        {
            wrapData.RemoveAll(Predicate);
        }
        if (Sort != null)
        {
            wrapData.Sort(Sort);
        }
        else
        {
            // With no Sort set, List.Sort uses T2's default comparer. It throws
            // InvalidOperationException if T2 has no comparable implementation.
            wrapData.Sort();
        }

        wrapGroupList = new List<T1>();
        for (int i = 0; i < wrapData.Count; ++i)
        {
            T1 group = new T1();
            wrapGroupList.Add(group);
        }
        wrapGrid.allItemCount = wrapData.Count;
        wrapGrid.ResetPosition();

        EventDelegate.Execute(RefreshCallback);
    }

    private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
    {
        // Indexes past the data count are ignored.
        if (_curIndex >= wrapData.Count)
        {
            return;
        }

        T1 itemGroup = wrapGroupList[_curIndex];
        T2 enterCard = wrapData[_curIndex];
        // InitGroup attaches the group to the pooled GameObject before SetGroupValue fills it.
        // Click handling is then replaced for the new item.
        itemGroup.InitGroup(_item);
        itemGroup.SetGroupValue(enterCard);
        itemGroup.SetOnClickCall(() => { ClickItem(enterCard); }, false);

        if (ItemWrapOutEvent != null)
        {
            // The wrap-out notice reports the item this GameObject showed before, found by
            // _oldIndex.
            T1 outItemGroup = wrapGroupList[_oldIndex];
            T2 outCardData = wrapData[_oldIndex];
            ItemWrapOutEvent(outItemGroup, outCardData, _oldIndex);
        }

        if (ItemWrapEnterEvent != null)
        {
            ItemWrapEnterEvent(itemGroup, enterCard, _curIndex);
        }
    }

    public void RefreshItemView(T2 _item)
    {
        int index = wrapData.IndexOf(_item);
        if (index < 0)
        {
            return;
        }

        // Only items inside the visible range have a bound GameObject to redraw.
        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            wrapGroupList[index].SetGroupValue(_item);
        }
    }
    public T1 GetItemGroup(T2 _item)
    {
        int index = wrapData.IndexOf(_item);
        if (index < 0)
        {
            return null;
        }

        if (index >= wrapGrid.FirstItemIndex && index < wrapGrid.LastItemIndex)
        {
            for (int i = 0; i < wrapGroupList.Count; ++i)
            {
                // Finds the group by reference identity between its Data and the item, not by list
                // index.
                if (object.ReferenceEquals(wrapGroupList[i].Data, _item))
                {
                    return wrapGroupList[i];
                }
            }
        }
        return null;
    }

    public void ClickItem(T2 _reward)
    {
        int index = wrapData.IndexOf(_reward);
        if (ItemClickEvent != null)
        {
            T1 itemGroup = null;
            try
            {
                // For an item not in the list, index is -1. The throw is swallowed, and the
                // handler receives a null group and index -1.
                itemGroup = wrapGroupList[index];
            }
            catch
            {

            }
            ItemClickEvent(itemGroup, _reward, index);
        }
    }
}
