/// <summary>
/// A star buff of the endless tower: the skill it adds to the team.
/// </summary>
public class RefEndlessStarSkill : RefData<RefEndlessStarSkill>
{
    public int SkillId;

    public static RefEndlessStarSkill GetRef(int id)
    {
        return Find(id);
    }
}
