/// <summary>
/// The balance arena's open state from S2119. Normal and BalanceOpen are the same state under the
/// two names the code uses.
/// </summary>
public enum BalanceStatus
{
    Close = 0,
    Normal = 1,
    BalanceOpen = 1,
}
