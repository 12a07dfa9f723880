/// <summary>
/// The fight's pause screen.
/// </summary>
public class PauseWindow : PopupWindow<PauseWindow>
{
}
