/// <summary>
/// One hit: who hit whom, how it landed and for how much (after the victim's reductions once
/// Injured has run).
/// </summary>
public class AttackResultInfo
{
    public int attackerSid;
    public int beAttackSid;
    public AttackResult result;
    public int resultValue;
    // Whether the attacker's element beats the victim's (RestraintDamage) or is beaten by it.
    public ElementResult elementResult;
}
