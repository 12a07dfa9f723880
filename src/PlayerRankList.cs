using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recycled ranking list: rows of T (a PlayerRankGroup) under a UIWrapItem, one a player, best
/// ranking first.
/// </summary>
public class PlayerRankList<T> where T : PlayerRankGroup, new()
{
    public UIPanel listPanel;
    private UIWrapItem wrapGrid;
    private List<ArenaOpponentInfo> rankList = new List<ArenaOpponentInfo>();

    public void Init(UIPanel _panel, UIWrapItem _wrapGrid)
    {
        listPanel = _panel;
        wrapGrid = _wrapGrid;
        wrapGrid.updateItem = UpdateItem;
    }

    public void RefreshListView(List<ArenaOpponentInfo> _rankList)
    {
        rankList = new List<ArenaOpponentInfo>(_rankList);
        rankList.Sort(ArenaOpponentInfo.Sort);
        wrapGrid.allItemCount = rankList.Count;
        wrapGrid.ResetPosition();
    }

    private void UpdateItem(GameObject _item, int _oldIndex, int _curIndex)
    {
        if (_curIndex >= rankList.Count)
            return;
        T group = new T();
        group.InitGroup(_item);
        group.SetGroupValue(rankList[_curIndex]);
    }
}
