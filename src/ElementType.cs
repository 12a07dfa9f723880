/// <summary>
/// A card's element (RefCard.ElementID).
/// </summary>
public enum ElementType
{
    ET_NONE = 0,
    EARTH = 1,
    WATER = 2,
    FIRE = 3,
    AIR = 4,
}
