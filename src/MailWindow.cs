/// <summary>
/// The mail box.
/// </summary>
public class MailWindow : PopupWindow<MailWindow>
{
}
