using System.Collections.Generic;

/// <summary>
/// A skill level's break-through: the things (RefUniformItem ids) and counts it costs and the
/// extra skill it unlocks (0: none).
/// </summary>
public class RefBreakSkill : RefData<RefBreakSkill>
{
    public int SkillID;
    public int Level;
    public List<int> CostItemList = new List<int>();
    public List<int> CostCountList = new List<int>();
    public int ExtraSkill;

    public static RefBreakSkill GetBreakSkill(int skillId, int level)
    {
        return Rows.Find(row => row.SkillID == skillId && row.Level == level);
    }
}
