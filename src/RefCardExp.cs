/// <summary>
/// The experience a card needs to go from a level (ID) to the next.
/// </summary>
public class RefCardExp : RefData<RefCardExp>
{
    public int Exp;

    public static int GetUpgradeExp(int level)
    {
        RefCardExp row = Find(level);
        return row != null ? row.Exp : 0;
    }
}
