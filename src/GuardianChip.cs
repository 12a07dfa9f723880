/// <summary>
/// The chips of a guardian the player holds (enough of them make the guardian).
/// </summary>
public class GuardianChip
{
    public RefGuardian guardiaChip;
    public int count;

    public GuardianChip(RefGuardian _guardian, int _count)
    {
        guardiaChip = _guardian;
        count = _count;
    }

    /// <summary>
    /// Fewest chips first, then id.
    /// </summary>
    public static int Sort_Recyle_Melt_Chip(GuardianChip _a, GuardianChip _b)
    {
        if (_a.count != _b.count)
        {
            return _a.count.CompareTo(_b.count);
        }
        return _a.guardiaChip.ID.CompareTo(_b.guardiaChip.ID);
    }
}
