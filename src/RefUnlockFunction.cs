using System.Collections.Generic;

/// <summary>
/// A feature that opens at a team level: the feature (an UnlockType value), the level, its icon
/// and name, and whether the level-up screen announces it.
/// </summary>
public class RefUnlockFunction : RefTable<int, RefUnlockFunction>
{
    public int UnlockType;
    public int UnlockLevel;
    public string UnlockIcon;
    public string UnlockName;
    public bool NeedFunction;

    protected override int RowKey
    {
        get { return UnlockType; }
    }

    /// <summary>
    /// The features by UnlockType value.
    /// </summary>
    public static Dictionary<int, RefUnlockFunction> unlockFunction
    {
        get { return Table; }
    }

    public static RefUnlockFunction GetUnlockData(int unlockType)
    {
        return Find(unlockType);
    }
}
