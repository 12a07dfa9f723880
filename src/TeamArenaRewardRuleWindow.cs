/// <summary>
/// The ladder arena rewards.
/// </summary>
public class TeamArenaRewardRuleWindow : PopupWindow<TeamArenaRewardRuleWindow>
{
}
