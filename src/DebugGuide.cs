/// <summary>
/// Developer switches of the guides; off in the game.
/// </summary>
public static class DebugGuide
{
    /// <summary>Turns the guides off: GameGuideMgr.Init listens to nothing.</summary>
    public static bool IgnoreGuide = false;
}
