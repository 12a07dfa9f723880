/// <summary>
/// The sky arena rules.
/// </summary>
public class SkyArenaRuleWindow : PopupWindow<SkyArenaRuleWindow>
{
}
