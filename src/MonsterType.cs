/// <summary>
/// The kind of a monster card (RefCard.MonsterType, read by number from the card table). No code
/// names a kind yet: the members come with their first caller.
/// </summary>
public enum MonsterType
{
}
