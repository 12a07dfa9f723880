/// <summary>
/// The maze reward screen, opened beside the resource bar.
/// </summary>
public class SearchLevelRewardWindow : ScreenWindow<SearchLevelRewardWindow>
{
    public SearchLevelRewardWindow() : base(ToggleWindow.SearchLevelReward)
    {
    }
}
