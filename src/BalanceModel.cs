/// <summary>
/// The balance arena's model: the common one with fixed daily hours (Normal, also called
/// CommonModel) or the all-heroes one (Card) with server-given times.
/// </summary>
public enum BalanceModel
{
    Normal = 0,
    CommonModel = 0,
    Card = 1,
}
