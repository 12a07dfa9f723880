/// <summary>
/// The maze screen, opened beside the resource bar.
/// </summary>
public class SearchLevelWindow : ScreenWindow<SearchLevelWindow>
{
    public SearchLevelWindow() : base(ToggleWindow.SearchLevel)
    {
    }
}
