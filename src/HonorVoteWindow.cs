/// <summary>
/// The vote for an honor arena contestant.
/// </summary>
public class HonorVoteWindow : PopupWindow<HonorVoteWindow>
{
    public void OpenWindow(ArenaOpponentInfo _player)
    {
        DoOpen();
    }
}
