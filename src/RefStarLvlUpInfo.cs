using System.Collections.Generic;

/// <summary>
/// The cost of the next star for a card whose base star is StarLevel and that now has CurStar
/// stars: gold, items and copies of the card.
/// </summary>
public class RefStarLvlUpInfo : RefData<RefStarLvlUpInfo>
{
    public int StarLevel;
    public int CurStar;
    public int GoldExpense;
    public List<int> UseItemList = new List<int>();
    public List<int> ItemCountList = new List<int>();
    public int CardExpense;

    public static RefStarLvlUpInfo GetUpgradeInfo(int baseStar, int curStar)
    {
        return Rows.Find(row => row.StarLevel == baseStar && row.CurStar == curStar);
    }
}
