/// <summary>
/// When a triggered (passive) skill fires; RefSkillInfo.CastConditions holds one of these.
/// </summary>
public enum CastConditions
{
    NONE,
    // On being hit / on hitting.
    DODGE_ATTACKER,
    ATTACKER_DODGE,
    CRITICAL_DEFENDER,
    CRITICAL_ATTACKER,
    PARRY_DEFENDER,
    ATTACKER_PARRY,
    ATTACKER_INVAILD_DODGE,
    OBJ_HURT,
    KILL_TARGET,
    // A teammate / an enemy died.
    TEAM_MATE_END,
    ENEMY_MATE_END,
    // Counted casts: every normal cast, every hurt.
    COND_CAST_ALLNORMAL,
    COND_CAST_ALLHURT,
    // Team passives given by the leader or the guardian.
    TeamPassive,
    TeamPassiveEx,
    GuardianTeamPassive,
    // On the owner's own health, by the share of its maximum the skill's ExtraParameter names (in
    // hundredths): health at or below it (once a fight), one hit above it, each such share lost,
    // and the owner's death (the skill brings it back with that share).
    HP_LESS_THAN,
    DAMAGE_MORE_THAN,
    FIX_HP_REDUCE,
    SELF_DEAD,
}
