/// <summary>
/// Whom a skill is cast at: ATK_EXP is the attack target the AI chose; the others pick their own.
/// </summary>
public enum CastTarget
{
    ATK_EXP,
    Self,
    Friend,
    Enemy,
}
