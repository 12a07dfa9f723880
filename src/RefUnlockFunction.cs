using System.Collections.Generic;

/// <summary>
/// A feature that opens at a team level: the feature, the level, its icon and name, and whether
/// the level-up screen announces it.
/// </summary>
public class RefUnlockFunction : RefTable<UnlockType, RefUnlockFunction>
{
    public UnlockType UnlockType;
    public int UnlockLevel;
    public string UnlockIcon;
    public string UnlockName;
    public bool NeedFunction;

    protected override UnlockType RowKey
    {
        get { return UnlockType; }
    }

    /// <summary>
    /// The features by UnlockType.
    /// </summary>
    public static Dictionary<UnlockType, RefUnlockFunction> unlockFunction
    {
        get { return Table; }
    }

    public static RefUnlockFunction GetUnlockData(UnlockType unlockType)
    {
        return Find(unlockType);
    }
}
