/// <summary>
/// A buff on the player (shown on the resource bar): its icon and texts (language keys).
/// </summary>
public class RefPlayerAdditionBuff : RefData<RefPlayerAdditionBuff>
{
    public string IconId;
    public string Name;
    public string Introduce;
    public string Describe;

    public static RefPlayerAdditionBuff GetAdditionBuff(int id)
    {
        return Find(id);
    }
}
