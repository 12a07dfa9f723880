/*
 * Feeds a recycled UIWrapItem grid. RefreshListView sets the row count and resets the position,
 * and the grid then calls UpdateItem to fill each visible row from rankList. Init must run first,
 * since it finds the grid and hooks the callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recycled ranking with rewards: a row a player, with his rank, name, score (after the score
/// title) and the rewards his rank earns.
/// </summary>
public class WrapRankAndReward
{
    UIWrapItem wrapGrid;
    string scoreTitle;
    List<core.PlayerRankInfo.data> rankList = new List<core.PlayerRankInfo.data>();
    List<RankRewardInfo> rewardList = new List<RankRewardInfo>();
    /// <summary>
    /// Rows are reused as the grid scrolls, so each row GameObject gets one RowList, built on first
    /// use and kept for every later index.
    /// </summary>
    readonly Dictionary<GameObject, RowList> rowRewards = new Dictionary<GameObject, RowList>();

    public void Init(UIPanel _panel, string _scoreTitle)
    {
        scoreTitle = _scoreTitle;
        wrapGrid = _panel.gameObject.GetComponentInChildrenFast<UIWrapItem>();
        wrapGrid.updateItem = UpdateItem;
    }

    public void RefreshListView(List<core.PlayerRankInfo.data> _rankList, List<RankRewardInfo> _rewardList)
    {
        rankList = _rankList;
        // Both lists are kept by reference, not copied.
        rewardList = _rewardList;
        wrapGrid.allItemCount = rankList.Count;
        wrapGrid.ResetPosition();
    }

    void UpdateItem(GameObject _item, int _oldIndex, int _curIndex)
    {
        // Indices past the list leave the row untouched.
        if (_curIndex >= rankList.Count)
        {
            return;
        }
        core.PlayerRankInfo.data player = rankList[_curIndex];
        _item.GetChildControl<UILabelEx>("Lbl_Rank").text = GeneralDefine.GetRankString(player.rank);
        _item.GetChildControl<UILabelEx>("Lbl_Name").text = player.name;
        _item.GetChildControl<UILabelEx>("Lbl_Score").text = scoreTitle + player.score;
        RowList rewards;
        if (!rowRewards.TryGetValue(_item, out rewards))
        {
            rewards = new RowList(_item, "Grd_Reward/Item");
            rowRewards[_item] = rewards;
        }
        RankRewardInfo reward = ActivityMgr.GetRankReward(player.rank, rewardList);
        // A rank with no reward tier gets an empty list rather than keeping the rewards from the
        // row's earlier use.
        rewards.ShowRewards(reward != null ? reward.rewardList : new List<RewardStruct>());
    }
}
