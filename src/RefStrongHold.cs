/// <summary>
/// A guild-war stronghold: its name and the levels fought there, against defenders (plunder) and
/// when no one defends it (empty).
/// </summary>
public class RefStrongHold : RefData<RefStrongHold>
{
    public string Name;
    public int PlunderLevelID;
    public int EmptyLevelID;

    public static RefStrongHold GetRef(int id)
    {
        return Find(id);
    }

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }
}
