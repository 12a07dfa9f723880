/// <summary>
/// A card's combat class (RefCard.CombatTypeID); NONE is none, or no class filter in a card list.
/// </summary>
public enum CombatType
{
    NONE = 0,
    PhyAttack = 1,
    MagAttack = 2,
    Assist = 3,
}
