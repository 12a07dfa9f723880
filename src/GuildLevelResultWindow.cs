using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result of a guild war fight on an empty stronghold: the damage done, the activity gained
/// and the prizes.
/// </summary>
public class GuildLevelResultWindow : PopupWindow<GuildLevelResultWindow>
{
    UILabelEx damage;
    UILabelEx activity;
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        damage = uiPrefab.GetChildControl<UILabelEx>("Lbl_Damage");
        activity = uiPrefab.GetChildControl<UILabelEx>("Lbl_Activity");
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Item");
    }

    public void OpenGuildWarResult(List<core.PrizeItem.data> _prize, int _damage, int _activity)
    {
        damage.text = _damage.ToString();
        activity.text = _activity.ToString();
        rows.ShowRewards(RefReward.GetRewardList(_prize));
        DoOpen();
    }

    /// <summary>Closed, it leaves the fight for the stronghold the fight was chosen at, as the plunder's
    /// result screen does.</summary>
    public override void OnReturn()
    {
        DoClose();
        Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
    }
}
