using System.Collections.Generic;

/// <summary>
/// The privileges of a VIP level (0 upward): daily buy and repeat limits, free sweeps, world-boss
/// and battle options, mine and tower-defence limits, the recharge amount it takes and its gift.
/// </summary>
public class RefVIP : RefTable<int, RefVIP>
{
    public int VIPLevel;
    public int Amount;
    public int PrivateGiftID;
    public int PrivateGiftPrice;

    public int DailyFrequencyBuyEnergy;
    public int DailyFrequencyBuyMoney;
    public int DailyFrequencyBuySkillPoint;
    public int DailyReceiveActivityLimit;
    public int DailyActivityItemMaxCount;
    public int DailyFreeWorldChatCount;
    public int DailyFreeLevelSweep;
    public int DailyTrialLevelRepeatLimit;
    public int DailyEliteLevelRepeatLimit;
    public int DailyHellLevelRepeatLimit;
    public int DailyEliteLevelResetRepeatLimit;
    public int DailyHellLevelResetRepeatLimit;
    public int DailySecretStoreMaxRefresh;
    public int DailyGoldStoreMaxRefresh;
    public int DailyNormalTrainCount;
    public int DailySpecialTrainCount;
    public int DailyRichRiskBuyDiceLimit;
    public int DailyTJArenaChallengeCount;
    public bool DailyTJArenaAddSweep;
    public int TJArenaGoldRewardRate;
    public int EndlessRefreshCount;
    public bool ImmediateEndlessCleanSweep;
    public bool CanCleanSweep;
    public int ElementLevelCount;
    public bool ElementLevelSweep;
    public int FateDrawCardNumAdd;
    public int PrivilegePhysicalDan;
    public int PrivilegeSliverChests;
    public int PrivilegeGoldChests;
    public bool WorldBossEnableAutoRevive;
    public bool WorldBossEnableAutoFight;
    public bool AddBattleAcceleration;
    public List<int> CritUpLevelList = new List<int>();
    public int GarrisonCardNum;
    public int StatueVoteMaxCount;
    public int SearchLevelFetchTreasureCount;
    public int SearchLevelFetchRewardCount;

    public int OpenMine_LimitNum;
    public int BuyDiggerTimes;
    public int ResetMineCaveTimes;
    public int TDActivityBuyTimes;

    public int DailyBalanceFightCount;
    public int DailyBalanceFightCanBuy;
    public int RefreshBalanceFightTimes;
    public int RefreshBalanceFightCanBuy;
    public int DailyBalanceRevengeTimes;
    public int DailyBalanceRevengeCanBuy;

    protected override int RowKey
    {
        get { return VIPLevel; }
    }

    /// <summary>
    /// The levels by VIP level, 0 upward.
    /// </summary>
    public static Dictionary<int, RefVIP> vip
    {
        get { return Table; }
    }

    /// <summary>
    /// Whether no higher level exists.
    /// </summary>
    public bool IsMaxLv
    {
        get { return Find(VIPLevel + 1) == null; }
    }

    public static RefVIP GetRefVIPInfo(int vipLevel)
    {
        return Find(vipLevel);
    }

    /// <summary>
    /// The lowest VIP level that may speed battles up (0 when none may).
    /// </summary>
    public static int GetAddBattleAcceleration()
    {
        RefVIP first = Rows.Find(row => row.AddBattleAcceleration);
        return first != null ? first.VIPLevel : 0;
    }

    /// <summary>
    /// The next VIP level above current that allows more mine resets, or null.
    /// </summary>
    public static RefVIP GetResetMineRefVIP(RefVIP current)
    {
        for (RefVIP next = Find(current.VIPLevel + 1); next != null; next = Find(next.VIPLevel + 1))
        {
            if (next.ResetMineCaveTimes > current.ResetMineCaveTimes)
            {
                return next;
            }
        }
        return null;
    }
}
