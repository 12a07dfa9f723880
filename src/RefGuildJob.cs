/// <summary>
/// A guild job: which job it is, its name (language key) and whether member rows show it, its
/// order in member lists (GuildJobID, lower first) and whether it may open guild management
/// (ViewGuildManage, 0: no).
/// </summary>
public class RefGuildJob : RefData<RefGuildJob>
{
    public GuildJob GuildJob;
    public string JobName;
    public bool ShowName;
    public int GuildJobID;
    public int ViewGuildManage;

    public static RefGuildJob GetRef(int id)
    {
        return Find(id);
    }
}
