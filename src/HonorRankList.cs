/*
 * Feeds a recycling scroll list of honor arena rank rows. Data comes in through RefreshListView,
 * and UIWrapItem calls UpdateScrollView to bind a data index to whichever row object it is
 * reusing. One HonorArenaRankProxy is kept per data index and re-bound to the item on each call.
 */
using System.Collections.Generic;
using UnityEngine;
public class HonorRankList
{
    public UIPanel listPanel;
    public UIWrapItem wrapGrid;
    List<ArenaOpponentInfo> rankDatas = new List<ArenaOpponentInfo>();
    List<HonorArenaRankProxy> rankListView = new List<HonorArenaRankProxy>();
    bool isCur = true; //仅针对比武

    /// <summary>
    /// 初始化 注意排列方式UIWrapItem
    /// </summary>
    public void Init(UIPanel _panel)
    {
        if (_panel == null)
        {
            Debug.LogError("列表panel不存在或查找层级错误");
            return;
        }
        listPanel = _panel;
        wrapGrid = _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
        wrapGrid.updateItem = UpdateScrollView;
    }
    public void Init(UIPanel _panel, UIWrapItem _wrapGrid)
    {
        if (_panel == null)
        {
            Debug.LogError("列表panel不存在或查找层级错误");
            return;
        }
        listPanel = _panel;
        wrapGrid = _wrapGrid;
        wrapGrid.updateItem = UpdateScrollView;
    }
    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="_rankDatas">数据</param>
    public void RefreshListView(List<ArenaOpponentInfo> _rankDatas, bool _isCur)
    {
        rankDatas = _rankDatas;
        isCur = _isCur;
        // Grows the proxy pool to the data count; it never shrinks, so a shorter list leaves spare
        // proxies unused.
        for (int i = 0; i < rankDatas.Count; i++)
        {
            if (i >= rankListView.Count)
            {
                HonorArenaRankProxy group = new HonorArenaRankProxy();
                rankListView.Add(group);
            }
        }
        wrapGrid.allItemCount = rankDatas.Count;
        wrapGrid.ResetPosition();
    }
    void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
    {
        // The wrap grid may ask for indices past the data, and those are ignored.
        if (_curIndex >= rankDatas.Count)
        {
            return;
        }
        HonorArenaRankProxy proxy = rankListView[_curIndex];
        ArenaOpponentInfo rankData = rankDatas[_curIndex];
        // InitGroup runs on every bind because the same proxy may be handed a different recycled
        // item each time.
        proxy.InitGroup(_item);
        proxy.SetData(rankData, isCur);
    }
}
