/// <summary>
/// The arena rules.
/// </summary>
public class ArenaRuleWindow : PopupWindow<ArenaRuleWindow>
{
}
