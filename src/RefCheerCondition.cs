/// <summary>
/// What opening cheer slot CheerNo takes: a team level, a VIP level, crystal (0: not asked).
/// </summary>
public class RefCheerCondition : RefData<RefCheerCondition>
{
    public int CheerNo;
    public int NeedLevel;
    public int NeedVip;
    public int CostCrystal;

    /// <summary>
    /// The condition of cheer slot _cheerNo (from 0, the slot's index), or null.
    /// </summary>
    public static RefCheerCondition GetCheerCondition(int _cheerNo)
    {
        return Rows.Find(row => row.CheerNo == _cheerNo);
    }
}
