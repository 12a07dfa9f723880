/// <summary>
/// The explanation of the profile screen.
/// </summary>
public class ExplainWindow : PopupWindow<ExplainWindow>
{
}
