/// <summary>
/// What a fighter is: a card of a team, a mob, or a summoned creature.
/// </summary>
public enum RoleType
{
    Player,
    Mob,
    Summon,
}
