/// <summary>
/// The reward for updating the client.
/// </summary>
public class UpdateRewardWindow : PopupWindow<UpdateRewardWindow>
{
    public void OpenWnd()
    {
        DoOpen();
    }
}
