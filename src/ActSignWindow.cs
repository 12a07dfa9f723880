/// <summary>
/// The daily check-in screen: it shows the check-in page (ActivitySingIn) while it is open.
/// </summary>
public class ActSignWindow : ScreenWindow<ActSignWindow>
{
    public ActSignWindow() : base(ToggleWindow.Sign)
    {
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        WindowManager.Instance.GetWindow("ActivitySingIn").DoOpen();
    }

    protected override void OnClose()
    {
        base.OnClose();
        WindowManager.Instance.GetWindow("ActivitySingIn").DoClose();
    }
}
