using UnityEngine;

/// <summary>
/// The boss challenge screen, opened beside the resource bar: one row a boss there is to fight
/// (BossLevelMgr, 5/32), with the boss card's name; a row's click fights the boss level with the
/// saved team (the dungeon bus message 13: boss level, damage so far, rank).
/// </summary>
public class BossLevelWindow : ScreenWindow<BossLevelWindow>
{
    RowList rows;

    public BossLevelWindow() : base(ToggleWindow.Boss)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Boss");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        rows.Clear();
        foreach (int id in Singleton<BossLevelMgr>.Instance.bosses)
        {
            int one = id;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = RefCard.GetCardData(RefBossLevel.GetRefBossLevel(one).BossID).GetName();
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => Send.SendMsg((SendType)13, one, 0, 0));
        }
    }
}
