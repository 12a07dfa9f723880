/// <summary>
/// What a row of the recycle lists holds.
/// </summary>
public enum Recyle_ItemType
{
    Card,
    CardChip,
    Equip,
    EquipChip,
    Rune,
    Guardian,
    GuardianChip
}
