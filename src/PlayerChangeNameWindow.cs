/// <summary>
/// The name change of the profile; the profile closes it once the new name has come.
/// </summary>
public class PlayerChangeNameWindow : PopupWindow<PlayerChangeNameWindow>
{
}
