/// <summary>
/// The crystal prices of the n-th buy of a day (ID = n, from 0 or 1 as the buy counts): energy,
/// skill points, bag space, challenge resets, arena fights and refreshes, mine digs, tower-defence
/// searches … A count
/// beyond the last row pays the last row's prices.
/// </summary>
public class RefCrystalPrice : RefData<RefCrystalPrice>
{
    public int BuyEnergy;
    public int BuyEnergyPrice;
    public int BuySkillPoint;
    public int BuySkillPointPrice;
    public int BuyOwnLimitCard;
    public int BuyOwnLimitEquip;
    public int BuyOwnLimitGem;
    public int BuyTdActivityPrice;
    public int SearchTDMinePrice;
    public int BuyHellLevelChallengeCost;
    public int BuyEliteLevelChallengeCost;
    public int BuyGloryArenaFight;
    public int RefreshGloryArenaFightCD;
    public int BuyBalanceFight;
    public int BuyBalanceRefesh;
    public int BuyBalanceRevenge;
    public int BalanceTurnCardPrice;
    public int BuyDigerPrice;

    public static RefCrystalPrice GetRefCrystalPrice(int count)
    {
        return Find(System.Math.Min(count, GetMaxIndex()));
    }

    public static int GetMaxIndex()
    {
        int max = 0;
        foreach (RefCrystalPrice row in Rows)
        {
            max = System.Math.Max(max, row.ID);
        }
        return max;
    }
}
