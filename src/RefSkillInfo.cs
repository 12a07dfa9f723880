using System.Collections.Generic;

/// <summary>
/// A skill: its texts and icon, how it is cast (distance, target, conditions, rage), what it
/// settles and which buffs it gives, its linked skill and its upgrade costs. A text's {0} {1} …
/// are the skill's values at a level: Values[i] + Growth[i] × (level − 1).
/// </summary>
public class RefSkillInfo : RefTable<int, RefSkillInfo>
{
    public int SkillId;
    public string Name;
    public string Introduce;
    public string Desc;
    public string IconId;
    public int EffectId;
    public List<float> Values = new List<float>();
    public List<float> Growth = new List<float>();
    // The gold an upgrade from level n costs is UpgradeCost[n − 1] (the last for higher levels).
    public List<int> UpgradeCost = new List<int>();
    public int RageCost;
    // In hundredths of a metre.
    public int CastDistance;
    // A dash skill: how far (hundredths of a metre, 0: to the target), how fast (0: teleport)
    // and in what time (milliseconds, 0: from the speed) the caster moves.
    public int MoveDistance;
    public int FlySpeed;
    public int FlyTime;
    public AttackType AttackType;
    public CastTarget CastTarget;
    // A SelectConditions value.
    public int SelectConditions;
    public CastConditions CastConditions;
    public SettleType SettleType;
    public string ExtraParameter = string.Empty;
    // The ElementType and CampType names a team skill is limited to (empty: any).
    public string AtkCheckType = string.Empty;
    public string AtkCheckParam = string.Empty;
    public List<int> BuffIdList = new List<int>();
    public int AssociatedSkillId;

    protected override int RowKey
    {
        get { return SkillId; }
    }

    public static RefSkillInfo GetRefSkillInfo(int skillId)
    {
        return Find(skillId);
    }

    public static AttackType GetAttackType(int skillId)
    {
        RefSkillInfo skill = Find(skillId);
        return skill != null ? skill.AttackType : default(AttackType);
    }

    public string GetSkillName()
    {
        return GameMessage.GetLang(Name);
    }

    public string GetSkillIntroduce(int level)
    {
        return GameMessage.GetLang(Introduce, ValuesAt(level));
    }

    public string GetSkillDesc(int level)
    {
        return GameMessage.GetLang(Desc, ValuesAt(level));
    }

    public int GetUpgradeCost(int level)
    {
        if (UpgradeCost.Count == 0)
        {
            return 0;
        }
        return UpgradeCost[UnityEngine.Mathf.Clamp(level - 1, 0, UpgradeCost.Count - 1)];
    }

    private object[] ValuesAt(int level)
    {
        object[] values = new object[Values.Count];
        for (int i = 0; i < Values.Count; i++)
        {
            values[i] = Values[i] + (i < Growth.Count ? Growth[i] : 0f) * (level - 1);
        }
        return values;
    }
}
