/// <summary>
/// The guild dungeon.
/// </summary>
public class GuildDungeonWindow : PopupWindow<GuildDungeonWindow>
{
}
