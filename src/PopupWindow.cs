using UnityEngine;

/// <summary>
/// A window shown over the screen, closed by its Btn_Close (the back button: a window opened as a screen brings back the windows it replaced).
/// </summary>
public abstract class PopupWindow<T> : BaseWindowWrapper<T> where T : PopupWindow<T>
{
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Close").onClick, OnReturn);
    }
}
