/// <summary>
/// The player's record of a level: the stars won, today's tries and resets.
/// </summary>
public class LevelProgressInfo
{
    public int levelId;
    public int star;
    public int attempts;
    public int resetCount;

    public LevelProgressInfo(core.LevelProgress.data _data)
    {
        levelId = _data.levelId;
        star = _data.star;
        attempts = _data.attempts;
        resetCount = _data.resetCount;
    }
}
