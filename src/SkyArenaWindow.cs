using UnityEngine;

/// <summary>
/// The sky arena screen, opened beside the resource bar: its fight button asks the server for a
/// fight (6/114), whose opponent ArenaCombatMgr fights in the manual arena dungeon.
/// </summary>
public class SkyArenaWindow : ScreenWindow<SkyArenaWindow>
{
    public SkyArenaWindow() : base(ToggleWindow.SkyArena)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick,
            () => Session.session.Send(make_C0672_BeginTJArenaFight.Make()));
    }
}
