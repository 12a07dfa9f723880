/// <summary>
/// Hands out the ids of the fight: each dungeon gets its own sid and each object made in a fight
/// (card, mob, boss) an sid that no other object of the session has.
/// </summary>
public class SidCreatMgr : Singleton<SidCreatMgr>
{
    private int lastSid = 0;
    private int lastDungeonSid = 0;

    public int GetSid()
    {
        return ++lastSid;
    }

    public int GetDungeonSid()
    {
        return ++lastDungeonSid;
    }
}
