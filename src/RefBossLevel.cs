/// <summary>
/// A boss challenge level: the boss card, and the scene and the spawn points it is fought in.
/// </summary>
public class RefBossLevel : RefData<RefBossLevel>
{
    public int BossID;
    public string SceneName;
    public string StaticPos;
    public string BirthPos;

    public static RefBossLevel GetRefBossLevel(int id)
    {
        return Find(id);
    }
}
