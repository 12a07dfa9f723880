/// <summary>
/// What a fight view shows: a card, a monster or a boss.
/// </summary>
public enum ObjectType
{
    ActorPlayer,
    ActorMob,
    ActorBoss,
}
