/// <summary>
/// The tower defence teams for a mine.
/// </summary>
public class TDTeamWindow : PopupWindow<TDTeamWindow>
{
    public void OpenWindow(RefTDMine _mine, CardTeamData[] _teams)
    {
        DoOpen();
    }
}
