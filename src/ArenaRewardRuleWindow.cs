/// <summary>
/// The arena rewards.
/// </summary>
public class ArenaRewardRuleWindow : PopupWindow<ArenaRewardRuleWindow>
{
}
