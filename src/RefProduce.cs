/// <summary>
/// A place an item can be got: the kind of dungeon or screen, its description and background; for
/// a main level, ID is the level's id.
/// </summary>
public class RefProduce : RefData<RefProduce>
{
    public DungeonType DungeonType;
    public string Desc;
    public string BgIcon;

    public static RefProduce GetRef(int id)
    {
        return Find(id);
    }

    public string GetDesc()
    {
        return GameMessage.GetLang(Desc);
    }
}
