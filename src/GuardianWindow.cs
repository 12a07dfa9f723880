/// <summary>
/// The guardian screen, opened as a screen of its own.
/// </summary>
public class GuardianWindow : PopupWindow<GuardianWindow>
{
}
