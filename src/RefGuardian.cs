using System.Collections.Generic;

/// <summary>
/// A guardian (rescue hero): its model, the chips that make it, and its passive skills in the
/// order its levels unlock them (RefGuardianLevel.UnlockSkillCount).
/// </summary>
public class RefGuardian : RefData<RefGuardian>
{
    public string Model;
    public int ChipCount;
    public List<int> PassiveSkillIDList = new List<int>();

    public static RefGuardian GetRef(int id)
    {
        return Find(id);
    }
}
