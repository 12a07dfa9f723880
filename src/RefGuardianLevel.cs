using System.Collections.Generic;

/// <summary>
/// A level of a guardian: its name (a language key), the experience to the next level, how many
/// of the guardian's passive skills it unlocks, and the attributes it gives: each AttributeTypeList
/// entry by the fixed value and the ratio (in ten-thousandths) at the same index.
/// </summary>
public class RefGuardianLevel : RefData<RefGuardianLevel>
{
    public int GuardianID;
    public int Level;
    public string Name;
    public int UpExp;
    public int UnlockSkillCount;
    public List<BuffType> AttributeTypeList = new List<BuffType>();
    public List<int> FixedValueList = new List<int>();
    public List<int> RatioValueList = new List<int>();

    public static RefGuardianLevel GetRef(int guardianId, int level)
    {
        return Rows.Find(row => row.GuardianID == guardianId && row.Level == level);
    }

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }

    public float GetFixedValue(BuffType type)
    {
        return Sum(type, FixedValueList);
    }

    /// <summary>
    /// In ten-thousandths.
    /// </summary>
    public float GetRatioValue(BuffType type)
    {
        return Sum(type, RatioValueList);
    }

    private float Sum(BuffType type, List<int> values)
    {
        float sum = 0f;
        for (int i = 0; i < AttributeTypeList.Count && i < values.Count; i++)
        {
            if (AttributeTypeList[i] == type)
            {
                sum += values[i];
            }
        }
        return sum;
    }
}
