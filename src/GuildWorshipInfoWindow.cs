/// <summary>
/// The guild worship records.
/// </summary>
public class GuildWorshipInfoWindow : PopupWindow<GuildWorshipInfoWindow>
{
}
