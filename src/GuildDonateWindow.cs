/// <summary>
/// Donating to a guild building.
/// </summary>
public class GuildDonateWindow : PopupWindow<GuildDonateWindow>
{
    public void OpenGuildDonateWindow(GuildBuildingType _type)
    {
        DoOpen();
    }
}
