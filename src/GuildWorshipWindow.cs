/// <summary>
/// Worship of a guild member (the member's sid).
/// </summary>
public class GuildWorshipWindow : PopupWindow<GuildWorshipWindow>
{
    public void OpenWorshipPlayer(long _sid)
    {
        DoOpen();
    }
}
