/// <summary>
/// A config table whose rows are found by their ID column.
/// </summary>
public abstract class RefData<T> : RefTable<int, T> where T : RefData<T>
{
    public int ID;

    protected override int RowKey
    {
        get { return ID; }
    }
}
