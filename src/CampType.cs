/// <summary>
/// A card's camp (RefCard.CampType); Null is no camp, or no camp filter in a card list.
/// </summary>
public enum CampType
{
    Null = 0,
    GOD = 1,
    HUMAN = 2,
    VAMPIRE = 3,
    GRIFFIN = 4,
}
