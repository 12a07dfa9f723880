/// <summary>
/// The rankings.
/// </summary>
public class AllRankWindow : PopupWindow<AllRankWindow>
{
    public void OpenWindow(UnlockType _type)
    {
        DoOpen();
    }
}
