using UnityEngine;

/// <summary>
/// A row of a rank reward table: the range of ranks ("3", or "4-10") and its rewards.
/// </summary>
public class ActivityRewardGroup : UIGroup
{
    UILabelEx rank;
    RowList rewards;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        rank = _parent.GetChildControl<UILabelEx>("Lbl_Rank");
        rewards = new RowList(_parent, "Grd_Reward/Item");
    }

    public void SetGroupValue(RankRewardInfo _info)
    {
        rank.text = _info.beginRank == _info.endRank ? _info.beginRank.ToString() : _info.beginRank + "-" + _info.endRank;
        rewards.ShowRewards(_info.rewardList);
    }
}
