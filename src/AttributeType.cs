/// <summary>
/// A fighter attribute a skill condition reads.
/// </summary>
public enum AttributeType
{
    MaxHp,
    CurHp,
    CurLifeProportion,
    CurRage,
    CurAtk,
    CurDef,
}
