/// <summary>
/// The element damage table, opened from the defeat screen.
/// </summary>
public class ElementDamageWindow : PopupWindow<ElementDamageWindow>
{
}
