/// <summary>
/// The player's home page of the main screen.
/// </summary>
public class UserHomeWindow : PopupWindow<UserHomeWindow>
{
}
