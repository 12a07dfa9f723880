/// <summary>
/// One break-through of a card: either a new skill (refSkill, at level proValue) or a raise of an
/// attribute (buffType) or of a passive skill's level (skillId) by proValue.
/// </summary>
public class CardBreakInfo
{
    public int bId;
    public int proValue;
    public RefSkillInfo refSkill;
    public int skillId;
    public BuffType buffType;

    public void SetData(core.CardBreak.data _data)
    {
        bId = _data.bId;
        proValue = _data.proValue;
        buffType = (BuffType)_data.buffType;
        skillId = _data.skillId;
        refSkill = _data.newSkillId != 0 ? RefSkillInfo.GetRefSkillInfo(_data.newSkillId) : null;
    }

    /// <summary>
    /// In the order they were made (by id).
    /// </summary>
    public static int Sort(CardBreakInfo _a, CardBreakInfo _b)
    {
        return _a.bId.CompareTo(_b.bId);
    }
}
