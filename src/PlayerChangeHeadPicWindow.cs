/// <summary>
/// The portrait chooser of the profile.
/// </summary>
public class PlayerChangeHeadPicWindow : PopupWindow<PlayerChangeHeadPicWindow>
{
}
