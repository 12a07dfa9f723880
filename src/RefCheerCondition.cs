/// <summary>
/// What opening cheer slot CheerNo takes: a team level, a VIP level, crystal (0: not asked).
/// </summary>
public class RefCheerCondition : RefData<RefCheerCondition>
{
    public int CheerNo;
    public int NeedLevel;
    public int NeedVip;
    public int CostCrystal;
}
