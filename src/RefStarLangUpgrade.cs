/// <summary>
/// A star-language level of a card: the most star-language value that level holds.
/// </summary>
public class RefStarLangUpgrade : RefData<RefStarLangUpgrade>
{
    public int CardID;
    public int Level;
    public int AddLimit;

    public static RefStarLangUpgrade GetRef(RefCard card, int level)
    {
        return card == null ? null : Rows.Find(row => row.CardID == card.ID && row.Level == level);
    }
}
