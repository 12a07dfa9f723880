using UnityEngine;

/// <summary>
/// The player's new name: Btn_Sure sends it (11/8); PlayerInforMgr takes the reply and its rename
/// event refreshes the profile, which closes this window.
/// </summary>
public class PlayerChangeNameWindow : PopupWindow<PlayerChangeNameWindow>
{
    UIInputEx inputName;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        inputName = uiPrefab.GetChildControl<UIInputEx>("Ipt_Name");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Sure").onClick, OnSure);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Cancel").onClick, OnReturn);
    }

    void OnSure()
    {
        if (string.IsNullOrEmpty(inputName.value))
            return;
        Launch.session.Send(make_C0b08_ChangePlayerName.Make(inputName.value));
    }
}
