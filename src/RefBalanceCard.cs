using System.Collections.Generic;

/// <summary>
/// A card of the balance arena: the card it stands for.
/// </summary>
public class RefBalanceCard : RefData<RefBalanceCard>
{
    public int CardId;

    public static RefBalanceCard GetBalanceCard(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// All the balance arena's cards, in table order.
    /// </summary>
    public static List<RefBalanceCard> GetAll()
    {
        return new List<RefBalanceCard>(Rows);
    }
}
