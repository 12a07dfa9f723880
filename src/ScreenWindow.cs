/// <summary>
/// A full screen opened beside PlayerResourceBarWindow: on opening it sets the bar's back button to
/// its own kind, so the back button returns from it.
/// </summary>
public abstract class ScreenWindow<T> : BaseWindowWrapper<T> where T : ScreenWindow<T>
{
    readonly ToggleWindow backBar;

    protected ScreenWindow(ToggleWindow _backBar)
    {
        backBar = _backBar;
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(backBar);
    }

    /// <summary>Opens the window as a screen beside the resource bar, replacing the screen open now.</summary>
    protected void OpenScreen()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<T>(this, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
}
