using UnityEngine;

/// <summary>
/// The element levels chooser, opened beside the resource bar: one row a level of the activity kind
/// (its name); a row's click opens the level's screen (DefaultOpen.OpenLevelPrepareWindow), whose
/// fight starts it as an element level (DungeonMgr.StartDungeon).
/// </summary>
public class ElementSelectWindow : ScreenWindow<ElementSelectWindow>
{
    RowList rows;

    public ElementSelectWindow() : base(ToggleWindow.Element)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Level");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        rows.Clear();
        foreach (RefLevel level in RefLevel.GetRefLevels(AdventureType.AT_ACTIVITY))
        {
            RefLevel one = level;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = one.GetName();
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => DefaultOpen.OpenLevelPrepareWindow(one, null));
        }
    }
}
