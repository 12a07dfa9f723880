using core;

/// <summary>
/// 跨服战对阵
/// </summary>
public class FightGroup
{
    /// <summary>
    /// The constructor ignores both of its arguments.
    /// </summary>
    public FightGroup(FightGroupType type, BaseDungeon dungeon)
    {

    }
}
