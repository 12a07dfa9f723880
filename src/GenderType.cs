/// <summary>
/// A card's gender (RefCard.GenderType).
/// </summary>
public enum GenderType
{
    None = 0,
    Male = 1,
    Female = 2,
}
