/// <summary>
/// A team level: the experience to the next level, the energy cap, and how many battle and
/// reserve (little friend) places the team has.
/// </summary>
public class RefTeamexp : RefTable<int, RefTeamexp>
{
    public int Level;
    public int UpExp;
    public int MaxEnergy;
    public int BattleNum;
    public int LittleFriendNum;

    protected override int RowKey
    {
        get { return Level; }
    }

    public static RefTeamexp GetRefTeamexp(int level)
    {
        return Find(level);
    }

    public static int GetUpgradeExp(int level)
    {
        RefTeamexp row = Find(level);
        return row != null ? row.UpExp : 0;
    }

    /// <summary>
    /// The team level at which the position-th battle place opens (0: never).
    /// </summary>
    public static int GetOpenBattleLevel(int position)
    {
        RefTeamexp row = Rows.Find(r => r.BattleNum >= position);
        return row != null ? row.Level : 0;
    }

    /// <summary>
    /// The team level at which the position-th reserve place opens (0: never).
    /// </summary>
    public static int GetOpenLittleFriendLevel(int position)
    {
        RefTeamexp row = Rows.Find(r => r.LittleFriendNum >= position);
        return row != null ? row.Level : 0;
    }
}
