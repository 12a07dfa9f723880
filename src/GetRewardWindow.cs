using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rewards just got: one row a reward.
/// </summary>
public class GetRewardWindow : PopupWindow<GetRewardWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Item");
    }

    public void SetData(IEnumerable<RewardStruct> _rewards)
    {
        rows.ShowRewards(_rewards);
    }

    /// <summary>The things of a reward (RefReward id).</summary>
    public void SetData(int _rewardId)
    {
        SetData(RefReward.GetRewardList(_rewardId));
    }

    /// <summary>The rewards with the rewards of the same thing added up into one row.</summary>
    public void SetCombineData(List<RewardStruct> _rewards)
    {
        Dictionary<int, RewardStruct> byThing = new Dictionary<int, RewardStruct>();
        List<RewardStruct> combined = new List<RewardStruct>();
        foreach (RewardStruct reward in _rewards)
        {
            RewardStruct same;
            if (byThing.TryGetValue(reward.UniformID, out same))
            {
                same.count += reward.count;
                continue;
            }
            byThing[reward.UniformID] = reward;
            combined.Add(reward);
        }
        SetData(combined);
    }
}
