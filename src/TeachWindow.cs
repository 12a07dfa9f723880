using UnityEngine;

/// <summary>
/// The tutorial's overlay: the text of the step under way (its parameter, a language key; a hand
/// step points and shows no text). A tap on it is the player's click on the step (TeachClick with
/// the step's ID), which ends a step that waits for it.
/// </summary>
public class TeachWindow : BaseWindowWrapper<TeachWindow>
{
    UILabelEx content;
    RefTeach step;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Click").onClick, OnClick);
    }

    public void StartTeach(RefTeach _step)
    {
        step = _step;
        content.text = _step.TeachCommand == TeachCommand.ShowHand ? string.Empty : GameMessage.GetLang(_step.GetCommandParam());
        DoOpen();
    }

    /// <summary>The tutorial is over: the overlay goes.</summary>
    public void UnloadResource()
    {
        DoClose();
    }

    void OnClick()
    {
        Send.SendMsg(SendType.TeachClick, step.ID);
    }
}
