/// <summary>
/// A system mail: the reward (RefReward id) it carries.
/// </summary>
public class RefMail : RefData<RefMail>
{
    public int PrizeID;

    public static RefMail GetRef(int id)
    {
        return Find(id);
    }
}
