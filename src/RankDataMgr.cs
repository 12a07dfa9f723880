/// <summary>
/// Started and cleared with the game's modules; nothing in the code asks it for data or sends
/// through it yet, so it registers no reply handlers.
/// </summary>
public class RankDataMgr : Singleton<RankDataMgr>
{
    public void Init()
    {
    }

    public void Clear()
    {
    }
}
