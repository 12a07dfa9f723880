using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rare cards among rewards just got: one row a reward.
/// </summary>
public class RareCardViewWindow : PopupWindow<RareCardViewWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Item");
    }

    public void OpenRareCardView(List<RewardStruct> _rewards)
    {
        rows.ShowRewards(_rewards);
        DoOpen();
    }
}
