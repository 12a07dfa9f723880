/// <summary>
/// The game settings.
/// </summary>
public class SettingWindow : PopupWindow<SettingWindow>
{
}
