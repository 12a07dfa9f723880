/// <summary>
/// The championship rewards.
/// </summary>
public class ChampionshipRewardWindow : PopupWindow<ChampionshipRewardWindow>
{
}
