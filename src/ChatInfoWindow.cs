/// <summary>
/// A guild member's card, with chat.
/// </summary>
public class ChatInfoWindow : PopupWindow<ChatInfoWindow>
{
    public void Open(GuildMemberInfo _member)
    {
        DoOpen();
    }
}
