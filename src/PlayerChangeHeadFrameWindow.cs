/// <summary>
/// The portrait frame chooser of the profile.
/// </summary>
public class PlayerChangeHeadFrameWindow : PopupWindow<PlayerChangeHeadFrameWindow>
{
}
