/// <summary>
/// An activity: its kind (an ActivityType value).
/// </summary>
public class RefActivity : RefData<RefActivity>
{
    public ActivityType Type;

    public static RefActivity GetRef(int id)
    {
        return Find(id);
    }
}
