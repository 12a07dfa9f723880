/// <summary>
/// Started and cleared with the game's modules; nothing in the code asks it for data or sends
/// through it yet, so it registers no reply handlers.
/// </summary>
public class StorylineMgr : Singleton<StorylineMgr>
{
    public void Init()
    {
    }

    public void Clear()
    {
    }
}
