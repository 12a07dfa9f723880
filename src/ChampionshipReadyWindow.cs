/// <summary>
/// The championship room of a player who has entered one.
/// </summary>
public class ChampionshipReadyWindow : PopupWindow<ChampionshipReadyWindow>
{
    public void OpenWindow()
    {
        DoOpen();
    }
}
