using UnityEngine;

/// <summary>
/// The endless tower screen, opened beside the resource bar: the floor reached and the rank
/// (EndlessLevelMgr's progress, asked for on opening), and one row a floor of the tower (its
/// level's name); a row's click fights the floor with the saved team as a challenge (the dungeon
/// bus message 16: floor, entrance).
/// </summary>
public class ClimbTowerInforWindow : ScreenWindow<ClimbTowerInforWindow>
{
    UILabelEx floorReached;
    UILabelEx rank;
    RowList rows;

    public ClimbTowerInforWindow() : base(ToggleWindow.ClimbTower)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        floorReached = uiPrefab.GetChildControl<UILabelEx>("Lbl_Level");
        rank = uiPrefab.GetChildControl<UILabelEx>("Lbl_Rank");
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Floor");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        EndlessLevelMgr.ProgressInfo progress = PluginSingleton<EndlessLevelMgr>.Instance.progressInfo;
        floorReached.text = string.Format(GameMessage.GetLang("TheDreamLandLevel"), progress.data.level);
        rank.text = progress.data.rank.ToString();
        rows.Clear();
        foreach (RefEndlessLevel floor in RefEndlessLevel.GetFloors())
        {
            RefEndlessLevel one = floor;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = RefLevel.GetRefLevel(one.LevelID).GetName();
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => Send.SendMsg((SendType)16, one.ID, TowerEntranceType.TE_Challenge));
        }
    }
}
