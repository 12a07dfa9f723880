/// <summary>
/// The team skill the cheering cards give once their stars add up to Amount.
/// </summary>
public class RefCheerStarBuff : RefData<RefCheerStarBuff>
{
    public int Amount;
    public int SkillID;

    /// <summary>
    /// The star total the next buff needs (0: this is the last).
    /// </summary>
    public int NextAmount
    {
        get
        {
            RefCheerStarBuff next = null;
            foreach (RefCheerStarBuff row in Rows)
            {
                if (row.Amount > Amount && (next == null || row.Amount < next.Amount))
                {
                    next = row;
                }
            }
            return next != null ? next.Amount : 0;
        }
    }

    /// <summary>
    /// The buff for a star total: the one with the highest Amount not above it, or null.
    /// </summary>
    public static RefCheerStarBuff GetBuffByAmount(int amount)
    {
        RefCheerStarBuff best = null;
        foreach (RefCheerStarBuff row in Rows)
        {
            if (row.Amount <= amount && (best == null || row.Amount > best.Amount))
            {
                best = row;
            }
        }
        return best;
    }
}
