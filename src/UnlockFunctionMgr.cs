using System.Collections.Generic;

/// <summary>
/// Which features the team level has opened (RefUnlockFunction). A feature reached by a level-up in
/// this session is first "ready": its button waits for the unlock animation, which calls
/// FinishUnlock; features opened at entry are unlocked straight away. A feature with no row in the
/// table is always open.
/// </summary>
public class UnlockFunctionMgr : PluginSingleton<UnlockFunctionMgr>
{
    private readonly HashSet<UnlockType> unlocked = new HashSet<UnlockType>();
    private readonly List<UnlockType> ready = new List<UnlockType>();
    /// <summary>
    /// The features the last level-up opened, for the level-up window.
    /// </summary>
    public List<RefUnlockFunction> levelUpUnlock = new List<RefUnlockFunction>();

    public void Init(int _teamLevel)
    {
        unlocked.Clear();
        ready.Clear();
        levelUpUnlock.Clear();
        foreach (RefUnlockFunction row in RefUnlockFunction.unlockFunction.Values)
        {
            if (row.UnlockLevel <= _teamLevel)
            {
                unlocked.Add(row.UnlockType);
            }
        }
    }

    /// <summary>
    /// Marks the features of the levels above _oldLevel up to _newLevel ready.
    /// </summary>
    public void LevelUp(int _oldLevel, int _newLevel)
    {
        levelUpUnlock.Clear();
        foreach (RefUnlockFunction row in RefUnlockFunction.unlockFunction.Values)
        {
            UnlockType type = row.UnlockType;
            if (row.UnlockLevel > _oldLevel && row.UnlockLevel <= _newLevel && !unlocked.Contains(type) && !ready.Contains(type))
            {
                ready.Add(type);
                levelUpUnlock.Add(row);
            }
        }
    }

    /// <summary>
    /// Whether the feature is open and its unlock already shown.
    /// </summary>
    public bool CheckUnlock(UnlockType _type)
    {
        return unlocked.Contains(_type) || RefUnlockFunction.GetUnlockData(_type) == null;
    }

    public bool IsReadyUnlock(UnlockType _type)
    {
        return ready.Contains(_type);
    }

    /// <summary>
    /// Whether the feature may be used; if not and _showTip, says at which level it opens.
    /// </summary>
    public bool IsReadyOrUnlock(UnlockType _type, bool _showTip = true)
    {
        if (CheckUnlock(_type) || IsReadyUnlock(_type))
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage("$WillOpenTip", RefUnlockFunction.GetUnlockData(_type).UnlockLevel);
        }
        return false;
    }

    /// <summary>
    /// The first of _types that is ready (UnlockType.Null when none is); it stays ready until
    /// FinishUnlock.
    /// </summary>
    public UnlockType PullReadyUnlock(List<UnlockType> _types)
    {
        foreach (UnlockType type in ready)
        {
            if (_types.Contains(type))
            {
                return type;
            }
        }
        return UnlockType.Null;
    }

    public void FinishUnlock(UnlockType _type)
    {
        if (ready.Remove(_type))
        {
            unlocked.Add(_type);
        }
    }
}
