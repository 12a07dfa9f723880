/// <summary>
/// Why the crystal draw panel is asked for; sent with the open-panel request.
/// </summary>
public enum eCrystalDraw
{
    FirstOpen = 1,
}
