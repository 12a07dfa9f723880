/// <summary>
/// What the recycle list shows: cards, equipment, guardian chips or runes.
/// </summary>
public enum Recyle_ViewType
{
    Card,
    Equip,
    GuardianChip,
    Rune,
}
