/// <summary>
/// What a level's star condition (RefLevelCondition) checks.
/// </summary>
public enum LevelCondition
{
    REMAIN_ALL_MEMBERS = 1,
    DEAD_PEOPLE_LESS_THAN = 2,
    WITHIN_SPECIFIC_TIME = 3,
    KILLED_MONSTERS_AMOUNT = 4,
    MEMBER_HP_LESS_THAN = 5,
    SexType = 6,
    MaxTime = 7,
}
