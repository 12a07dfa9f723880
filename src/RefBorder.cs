/// <summary>
/// A portrait frame: the frame icon and the mark shown on it.
/// </summary>
public class RefBorder : RefData<RefBorder>
{
    public string IconID;
    public string MarkID;

    public static RefBorder GetBorder(int id)
    {
        return Find(id);
    }
}
