/// <summary>
/// The guild's hired cards.
/// </summary>
public class GuildMercenaryWindow : PopupWindow<GuildMercenaryWindow>
{
}
