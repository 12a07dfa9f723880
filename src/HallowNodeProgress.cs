/// <summary>
/// The level the player has raised a hallow node to (a node without one is at level 0).
/// </summary>
public class HallowNodeProgress
{
    public RefHallowNode refNode;
    public int level;

    public HallowNodeProgress(RefHallowNode _refNode, int _level)
    {
        refNode = _refNode;
        level = _level;
    }

    public bool IsReachMax()
    {
        return level >= refNode.LevelMax;
    }

    /// <summary>
    /// Lowest level first, then by node.
    /// </summary>
    public static int Sort(HallowNodeProgress _a, HallowNodeProgress _b)
    {
        int result = _a.level.CompareTo(_b.level);
        return result != 0 ? result : _a.refNode.CompareTo(_b.refNode);
    }
}
