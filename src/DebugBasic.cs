/// <summary>
/// The developer build switch; off in the game.
/// </summary>
public static class DebugBasic
{
    /// <summary>A developer build: the start does not warn about the address list.</summary>
    public static bool isOpen = false;
}
