/// <summary>
/// A card's row in the line-up, front to back.
/// </summary>
public enum StandType
{
    Melee,
    Lance,
    Archor,
    Magic,
}
