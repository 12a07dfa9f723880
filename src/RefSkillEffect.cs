/// <summary>
/// The animation phases of a skill's effect: the one played on a plain hit and on a critical hit.
/// </summary>
public class RefSkillEffect : RefData<RefSkillEffect>
{
    public string AttackPhase;
    public string CritAttackPhase;

    public static RefSkillEffect GetSkillEffect(int id)
    {
        return Find(id);
    }
}
