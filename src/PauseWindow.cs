using UnityEngine;

/// <summary>
/// The fight's pause screen, over the stopped fight (PauseControl.PauseGame): Btn_Continue closes it
/// and the fight goes on at normal speed (the fight window sets its fast speed again as it closes);
/// Btn_Leave leaves the fight for the city.
/// </summary>
public class PauseWindow : PopupWindow<PauseWindow>
{
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Continue").onClick, OnReturn);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Leave").onClick, OnLeave);
    }

    protected override void OnClose()
    {
        PauseControl.ChangeGameSpeed(1f);
    }

    private void OnLeave()
    {
        OnReturn();
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
    }
}
