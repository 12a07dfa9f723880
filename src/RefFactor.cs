/// <summary>
/// A named number of the game's rules (e.g. "OwnLimitCardAdd", the bag space one buy adds).
/// </summary>
public class RefFactor : RefTable<string, RefFactor>
{
    public string Name;
    public int Value;

    protected override string RowKey
    {
        get { return Name; }
    }

    public static RefFactor GetRefFactor(string name)
    {
        return Find(name);
    }
}
