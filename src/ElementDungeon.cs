/// <summary>
/// An element level: a story level of the element trials.
/// </summary>
public class ElementDungeon : NormalDungeon
{
    public ElementDungeon()
    {
        dungeonType = DungeonType.DT_ElementLevel;
    }
}
