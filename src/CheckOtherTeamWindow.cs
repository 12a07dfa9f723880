/*
 * Shows a chosen opponent's name: OpenAssignTeam writes the name label and then opens the screen.
 * The label is bound in OnInitUIControlLogic, so that step must have run before OpenAssignTeam is
 * called.
 */
using UnityEngine;

/// <summary>
/// Another player's team: the player's name over it.
/// </summary>
public class CheckOtherTeamWindow : ScreenWindow<CheckOtherTeamWindow>
{
    UILabelEx playerName;

    public CheckOtherTeamWindow() : base(ToggleWindow.CheckOtherTeam)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        playerName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
    }

    public void OpenAssignTeam(ArenaOpponentInfo _player, TeamType _type)
    {
        playerName.text = _player.name;
        OpenScreen();
    }
}
