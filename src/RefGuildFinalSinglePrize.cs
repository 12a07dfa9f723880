using System.Collections.Generic;

/// <summary>
/// A member's prize in the guild-war finals.
/// </summary>
public class RefGuildFinalSinglePrize : RefRankPrize<RefGuildFinalSinglePrize>
{
    /// <summary>
    /// The prizes by ID.
    /// </summary>
    public static Dictionary<int, RefGuildFinalSinglePrize> singlePrizeMap
    {
        get { return Table; }
    }
}
