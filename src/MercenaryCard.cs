/// <summary>
/// A guild mate's card placed in a guild team as a mercenary; it is told apart from the player's
/// own cards by its type.
/// </summary>
public class MercenaryCard : CardInfo
{
}
