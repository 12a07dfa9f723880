using System.Collections.Generic;

/// <summary>
/// A ranking reward of the balance arena: the ranks it is for (MaxRanking is the best) and the
/// mail (RefMail id) that brings it.
/// </summary>
public class RefBalanceReward : RefData<RefBalanceReward>
{
    public int MaxRanking;
    public int MinRanking;
    public int MailID;

    /// <summary>
    /// The rewards by ID.
    /// </summary>
    public static Dictionary<int, RefBalanceReward> balanceReward
    {
        get { return Table; }
    }
}
