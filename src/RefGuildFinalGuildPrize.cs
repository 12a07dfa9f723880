using System.Collections.Generic;

/// <summary>
/// A guild's prize in the guild-war finals.
/// </summary>
public class RefGuildFinalGuildPrize : RefRankPrize<RefGuildFinalGuildPrize>
{
    /// <summary>
    /// The prizes by ID.
    /// </summary>
    public static Dictionary<int, RefGuildFinalGuildPrize> guildPrizeMap
    {
        get { return Table; }
    }
}
