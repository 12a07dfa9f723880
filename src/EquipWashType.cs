/// <summary>
/// A way to rewash equipment (RefEquipWashConditions).
/// </summary>
public enum EquipWashType
{
    Huge = 1,
    Repeat = 2,
}
