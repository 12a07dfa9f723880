/// <summary>
/// The values that recover over time and can be bought back (their recovery reply 4/18).
/// </summary>
public enum MoneyRefreshType
{
    power = 1,
    skillPoint = 2,
    god = 3,
    tdActivity = 4,
    mineDigger = 5
}
