using UnityEngine;

/// <summary>
/// The adventure chapters screen: one row a level of the chosen kind (its name and stars); a row's
/// click opens the level's screen (DefaultOpen.OpenLevelPrepareWindow), which ignores levels not open yet;
/// the tabs show the ordinary or the elite (hard) levels.
/// </summary>
public class RiskLevelsWindow : ScreenWindow<RiskLevelsWindow>
{
    RowList rows;

    public RiskLevelsWindow() : base(ToggleWindow.LevelList)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Level");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Ordinary").onClick, () => ShowLevels(AdventureType.Ordinary));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Elite").onClick, () => ShowLevels(AdventureType.Elite));
    }

    /// <summary>Opens the screen on the levels of _type.</summary>
    public void OpenRiskLevelWindow(AdventureType _type)
    {
        ShowLevels(_type);
        OpenScreen();
    }

    /// <summary>The rows of the levels of _type (the chapter tabs: ordinary, elite).</summary>
    void ShowLevels(AdventureType _type)
    {
        rows.Clear();
        foreach (RefLevel level in RefLevel.GetRefLevels(_type))
        {
            RefLevel one = level;
            LevelProgressInfo progress = PluginSingleton<LevelMgr>.Instance.GetLevelProgress(one.LevelID);
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = one.GetName();
            row.GetChildControl<UILabelEx>("Lbl_Star").text = (progress == null ? 0 : progress.star).ToString();
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => DefaultOpen.OpenLevelPrepareWindow(one, null));
        }
    }
}
