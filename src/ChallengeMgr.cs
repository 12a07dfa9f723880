using CrystalNetClient;

/// <summary>
/// The trials (5/80): the heroes that get a bonus skill in them this week and today, and the
/// tries left; and the count the main window's challenge badge shows.
/// </summary>
public class ChallengeMgr : PluginSingleton<ChallengeMgr>
{
    public c2g.S_QueryTrialInfo.data trialHeroInfo = new c2g.S_QueryTrialInfo.data();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 80, S0550_QueryTrialInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 80, S0550_QueryTrialInfo);
    }

    public void Query_TrialInfo()
    {
        Session.session.Send(make_C0550_QueryTrialInfo.Make());
    }

    /// <summary>
    /// The tries left over all trials.
    /// </summary>
    public int GetTrialTotalChance()
    {
        return trialHeroInfo.expRemainTimes + trialHeroInfo.goldRemainTimes;
    }

    /// <summary>
    /// What waits in the challenge hub: trial tries (once trials are unlocked), polar adventure
    /// rewards and world boss damage rewards to fetch.
    /// </summary>
    public int CaluChallengeCnt()
    {
        int cnt = 0;
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TrialTask))
            cnt += GetTrialTotalChance();
        cnt += PluginSingleton<RichRiskMgr>.Instance.CanFetchRewardCount();
        cnt += Singleton<WorldBossMgr>.Instance.GetDamageRewardCanFetchCount();
        return cnt;
    }

    private void S0550_QueryTrialInfo(NetworkPacket _msg)
    {
        trialHeroInfo = _msg.GetPacketData<c2g.S_QueryTrialInfo.data>();
        WinMsg.SendMsg(WinMsgType.CHALLENGE_UPDATE);
    }
}
