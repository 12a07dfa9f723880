/// <summary>
/// Which cards a card list (WrapCardListViewer) lists: the player's cards, guild mercenaries,
/// both, one card a kind (restrain), the ladder's free cards with the player's, the tower's cards
/// with their hp, the balance arena's attack or defence pool, or the fate-light pick (the
/// player's cards).
/// </summary>
public enum OwnCardType
{
    ListCard,
    MercenaryCard,
    AllCard,
    RestrainCard,
    StrArenaCard,
    TowerCard,
    BalanceArenaAtkMAP,
    BalanceArenaDefMAP,
    OCT_Light,
}
