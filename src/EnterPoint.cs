/// <summary>
/// Where the first-buy window was opened from.
/// </summary>
public enum EnterPoint
{
    Main,
}
