/// <summary>
/// The side a fighter stands on: the attackers (the player's team in PvE, the challenger in PvP)
/// and the defenders (the mobs in PvE, the opponent in PvP).
/// </summary>
public enum FightGroupType
{
    Attack,
    Defend,
}
