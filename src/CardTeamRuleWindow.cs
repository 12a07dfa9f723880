/// <summary>
/// The team rules.
/// </summary>
public class CardTeamRuleWindow : PopupWindow<CardTeamRuleWindow>
{
}
