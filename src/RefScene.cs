/// <summary>
/// A scene's titles: its name and the section (chapter) it belongs to.
/// </summary>
public class RefScene : RefData<RefScene>
{
    public string Name;
    public string Section;

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }

    public string GetSection()
    {
        return GameMessage.GetLang(Section);
    }
}
