using UnityEngine;

/// <summary>
/// One skill a fighter holds in a fight: its table row, level, cool-down and the target or
/// position of its current cast.
/// </summary>
public class SkillActualInfo
{
    public RefSkillInfo refSkillInfo;
    public int skillId;
    public int level;
    // Scripts can lock a skill (a kill, a tutorial step) or unlock it at once.
    public bool CanCast = true;
    // Seconds between two casts, and when the next cast may start.
    public float cd;
    public float readyTime;
    public BaseFightObj target;
    public Vector3 castPos;

    public SkillActualInfo(RefSkillInfo _refSkillInfo, int _level)
    {
        refSkillInfo = _refSkillInfo;
        skillId = _refSkillInfo.SkillId;
        level = _level;
    }
}
