/// <summary>
/// How the attacker's element stands against the victim's: it beats it, is beaten by it, or
/// neither.
/// </summary>
public enum ElementResult
{
    None,
    RestraintDamage,
    RefrainedDamage,
}
