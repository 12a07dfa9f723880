/// <summary>
/// Where a skill's warning effect is drawn: on the caster or at the cast position.
/// </summary>
public enum AlertEffectPos
{
    Self,
    Target,
}
