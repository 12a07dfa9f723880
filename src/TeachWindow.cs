using UnityEngine;

/// <summary>
/// The tutorial's overlay: the text of the step under way (its parameter, a language key).
/// </summary>
public class TeachWindow : BaseWindowWrapper<TeachWindow>
{
    UILabelEx content;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void StartTeach(RefTeach _step)
    {
        content.text = GameMessage.GetLang(_step.GetCommandParam());
        DoOpen();
    }

    /// <summary>The tutorial is over: the overlay goes.</summary>
    public void UnloadResource()
    {
        DoClose();
    }
}
