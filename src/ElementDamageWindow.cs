using UnityEngine;

/// <summary>
/// The damage table, opened from the defeat screen: one row a hero of the lost fight, with its name
/// and the damage it dealt (DungeonMgr's damage table of the fight).
/// </summary>
public class ElementDamageWindow : PopupWindow<ElementDamageWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Damage");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        rows.Clear();
        foreach (DamageInfo info in Singleton<DungeonMgr>.Instance.attackerDamageList.Values)
        {
            GameObject row = rows.AddRow();
            RefCard card = RefCard.GetCardData(info.cardId);
            row.GetChildControl<UILabelEx>("Lbl_Name").text = card != null ? card.GetName() : info.cardId.ToString();
            row.GetChildControl<UILabelEx>("Lbl_Damage").text = ((long)info.resultValue).ToString();
        }
    }
}
