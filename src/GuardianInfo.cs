using System.Collections.Generic;

/// <summary>
/// A guardian (rescue hero) of the player or of an opponent: its record (data), its config row
/// (guardian) and the row of its level (guardianLevel), which give its attributes and how many of
/// its passive skills are unlocked.
/// </summary>
public class GuardianInfo
{
    /// <summary>
    /// The server's record of a guardian. cardSid is the card it guards (0: none).
    /// </summary>
    public class Data
    {
        public long sid;
        public int guardianId;
        public int level;
        public int growLevel;
        public int tameLevel;
        public int exp;
        public long cardSid;
    }

    public Data data;
    public RefGuardian guardian;
    public RefGuardianLevel guardianLevel;

    /// <summary>
    /// Takes a record; the guardian's level counts up to the team level.
    /// </summary>
    public void SetData(Data _data, int _teamLevel)
    {
        data = _data;
        guardian = RefGuardian.GetRef(_data.guardianId);
        guardianLevel = RefGuardianLevel.GetRef(_data.guardianId, System.Math.Min(_data.level, _teamLevel));
    }

    public float GetFixedValue(BuffType _type)
    {
        return guardianLevel != null ? guardianLevel.GetFixedValue(_type) : 0f;
    }

    /// <summary>
    /// In ten-thousandths.
    /// </summary>
    public float GetRatioValue(BuffType _type)
    {
        return guardianLevel != null ? guardianLevel.GetRatioValue(_type) : 0f;
    }

    /// <summary>
    /// The guardian's passive skills and whether its level has unlocked each.
    /// </summary>
    public Dictionary<int, bool> PassiveSkillList()
    {
        Dictionary<int, bool> skills = new Dictionary<int, bool>();
        if (guardian == null)
        {
            return skills;
        }
        int unlocked = guardianLevel != null ? guardianLevel.UnlockSkillCount : 0;
        for (int i = 0; i < guardian.PassiveSkillIDList.Count; i++)
        {
            skills[guardian.PassiveSkillIDList[i]] = i < unlocked;
        }
        return skills;
    }

    /// <summary>
    /// Recasting takes the levelled guardians that guard no card (true removes one).
    /// </summary>
    public static bool PredicateRecast(GuardianInfo _info)
    {
        return _info.data.cardSid != 0 || _info.data.level <= 1;
    }

    /// <summary>
    /// Lowest level first.
    /// </summary>
    public static int Sort_Recyle_Sell(GuardianInfo _a, GuardianInfo _b)
    {
        if (_a.data.level != _b.data.level)
        {
            return _a.data.level.CompareTo(_b.data.level);
        }
        return _a.data.guardianId.CompareTo(_b.data.guardianId);
    }
}
