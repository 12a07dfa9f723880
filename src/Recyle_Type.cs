/// <summary>
/// A tab of the recycle window; None asks for no tab (the window opens on Sell).
/// </summary>
public enum Recyle_Type
{
    None,
    Melt,
    Recast,
    Sell,
    Merge,
    Break,
}
