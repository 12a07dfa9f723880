/// <summary>
/// The guild management.
/// </summary>
public class GuildManageWindow : PopupWindow<GuildManageWindow>
{
}
