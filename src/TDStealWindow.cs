/// <summary>
/// The tower defence steal screen.
/// </summary>
public class TDStealWindow : PopupWindow<TDStealWindow>
{
}
