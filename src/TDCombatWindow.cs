/// <summary>
/// The tower defence fight screen.
/// </summary>
public class TDCombatWindow : PopupWindow<TDCombatWindow>
{
}
