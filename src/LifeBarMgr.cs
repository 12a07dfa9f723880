/// <summary>
/// Whether the fighters' life bars are shown (hidden during a camera tour).
/// </summary>
public static class LifeBarMgr
{
    public static bool show = true;

    public static void ToggleLifeBar(bool value)
    {
        show = value;
    }
}
