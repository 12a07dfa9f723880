/// <summary>
/// A card's model: its portrait icon, the sound its skill plays and whether it raises dust when it
/// runs.
/// </summary>
public class RefModel : RefData<RefModel>
{
    public string IconID;
    public string SkillSound = string.Empty;
    public bool NeedRunDust;

    public static RefModel GetModel(int id)
    {
        return Find(id);
    }

    public string GetIconID()
    {
        return IconID;
    }
}
