/// <summary>
/// Started and cleared with the game's modules; nothing in the code asks it to filter a text yet,
/// so it holds no word list.
/// </summary>
public class FilterWord : PluginSingleton<FilterWord>
{
    public void Init()
    {
    }

    public void Clear()
    {
    }
}
