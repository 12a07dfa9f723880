using UnityEngine;

/// <summary>
/// The tower defence mines screen, opened beside the resource bar; its occupy button opens the mine
/// picker (TDSelectWindow).
/// </summary>
public class TDInfoWindow : ScreenWindow<TDInfoWindow>
{
    public TDInfoWindow() : base(ToggleWindow.TDInfo)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Occupy").onClick, BaseWindowWrapper<TDSelectWindow>.Open);
    }
}
