/// <summary>
/// The guide's dialogue.
/// </summary>
public class DialogueGuideWindow : PopupWindow<DialogueGuideWindow>
{
}
