/// <summary>
/// The arena ranking.
/// </summary>
public class ArenaRankWindow : PopupWindow<ArenaRankWindow>
{
    public static void OpenRankWindow()
    {
        Open();
    }
}
