/// <summary>
/// Asset address switches.
/// </summary>
public static class DebugAsset
{
    /// <summary>
    /// The game's addresses come from the white list, as in a released build; a build without it
    /// and without the developer switch (DebugBasic.isOpen) warns at the start.
    /// </summary>
    public static bool Use_WhiteList = true;
}
