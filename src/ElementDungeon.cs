/// <summary>
/// An element level: a story level of the element trials, fought as a story level (DungeonType
/// Normal: the opening banner, auto battle and the gold it drops).
/// </summary>
public class ElementDungeon : NormalDungeon
{
}
