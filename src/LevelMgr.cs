using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The player's progress through the story levels (5/1 the whole list, 5/3 a level reset) and the
/// star chests (asked for at entry). A level opens when the one before it in its chapter is won.
/// </summary>
public class LevelMgr : PluginSingleton<LevelMgr>
{
    private readonly Dictionary<int, LevelProgressInfo> progress = new Dictionary<int, LevelProgressInfo>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 1, S0501_LevelProgressList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 3, S0503_ResetLevelChallengeCount, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 1, S0501_LevelProgressList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 3, S0503_ResetLevelChallengeCount);
        progress.Clear();
    }

    public void Send_LevelProgressList()
    {
        Session.session.Send(make_C0501_LevelProgressList.Make());
    }

    public void Send_ReceiveStarRewardList()
    {
        Session.session.Send(make_C0502_ReceiveStarRewardList.Make());
    }

    /// <summary>
    /// Buys back today's tries of a level.
    /// </summary>
    public void ResetLevelChallengeCount(int _levelId)
    {
        Session.session.Send(make_C0503_ResetLevelChallengeCount.Make(_levelId));
    }

    /// <summary>
    /// The player's record of a level, or null when it was never fought.
    /// </summary>
    public LevelProgressInfo GetLevelProgress(int _levelId)
    {
        LevelProgressInfo info;
        return progress.TryGetValue(_levelId, out info) ? info : null;
    }

    public AdventureType GetLevelType(RefLevel _level)
    {
        return (AdventureType)(_level.LevelID / 10000);
    }

    /// <summary>
    /// Whether the level may be fought: it has a record, it is the first of its chapter, or the
    /// level before it is won.
    /// </summary>
    public bool IsOpenLevel(RefLevel _level)
    {
        if (progress.ContainsKey(_level.LevelID) || RefLevel.GetRefLevel(_level.LevelID - 1) == null)
        {
            return true;
        }
        LevelProgressInfo before = GetLevelProgress(_level.LevelID - 1);
        return before != null && before.star > 0;
    }

    private void S0501_LevelProgressList(NetworkPacket _msg)
    {
        S_LevelProgressList.data data = _msg.GetPacketData<S_LevelProgressList.data>();
        progress.Clear();
        foreach (core.LevelProgress.data level in data.levels)
        {
            progress[level.levelId] = new LevelProgressInfo(level);
        }
    }

    private void S0503_ResetLevelChallengeCount(NetworkPacket _msg)
    {
        S_ResetLevelChallengeCount.data data = _msg.GetPacketData<S_ResetLevelChallengeCount.data>();
        LevelProgressInfo info = GetLevelProgress(data.levelId);
        if (data.success && info != null)
        {
            info.attempts = 0;
            info.resetCount++;
        }
    }
}
