/// <summary>
/// A level of a guild building: the team skill it gives in fights and that skill's level.
/// </summary>
public class RefGuildBuildingLevel : RefData<RefGuildBuildingLevel>
{
    public int SkillID;
    public int BuffLevel;

    public static RefGuildBuildingLevel GetRef(int id)
    {
        return Find(id);
    }
}
