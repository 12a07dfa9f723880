/// <summary>
/// The lucky seven activity.
/// </summary>
public class HappySevenWindow : PopupWindow<HappySevenWindow>
{
    public void OpenWindow()
    {
        DoOpen();
    }
}
