using UnityEngine;

/// <summary>
/// The screen before a level's fight: the level's name and intro; its fight button goes to the
/// team screen for that level (CardTeamWindow.OpenHire), where the fight starts.
/// </summary>
public class LevelInfoWindow : ScreenWindow<LevelInfoWindow>
{
    UILabelEx levelName;
    UILabelEx intro;
    RefLevel level;

    public LevelInfoWindow() : base(ToggleWindow.LevelInfo)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        levelName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        intro = uiPrefab.GetChildControl<UILabelEx>("Lbl_Intro");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick,
            () => BaseWindowWrapper<CardTeamWindow>.instance.OpenHire(level.LevelID));
    }

    /// <summary>Opens on the level; _uniformItem, the item the player came for, is not shown.</summary>
    public void OpenLevelInfoWindow(RefLevel _level, RefUniformItem _uniformItem)
    {
        level = _level;
        levelName.text = _level.GetName();
        intro.text = _level.GetIntro();
        OpenScreen();
    }
}
