/// <summary>
/// How a skill settles: ExtraSkillDamage lists extra skill ids in ExtraParameter (';'-separated).
/// </summary>
public enum SettleType
{
    Normal,
    ExtraSkillDamage,
}
