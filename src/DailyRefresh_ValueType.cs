/// <summary>
/// The daily counters the server keeps (uses and purchases of the day, flags), by the number the
/// daily value replies carry.
/// </summary>
public enum DailyRefresh_ValueType
{
    RT_Strength = 1,
    RT_GoldLaunch = 2,
    Star_Guess_Vote = 3,
    Guild_GuildWelfare = 4,
    GuildWarChallengeCount = 5,
    LastDayReddot = 6,
    MainCity_SonyAct_CumulativeRecharge = 7,
    TODAY_BALANCE_ARENA_FREE_COUNT = 8,
    TODAY_BALANCE_ARENA_CHALLENGE_COUNT = 9,
    BALANCE_FIGHT_TIMES_BUYTIMES = 10,
    BALANCE_FIGHT_TIMES_USETIMES = 11,
    REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES = 12,
    REFRESH_BALANCE_FIGHT_TIMES_USETIMES = 13,
    BALANCE_REVENGE_MY_BUYTIMES = 14,
    BALANCE_REVENGE_MY_USETIMES = 15,
    RefreshType_Balance_FightTimes = 16,
    RefreshType_Balance_ExtraRevengeTimes = 17,
    ElementLevel_ChallengeCount = 18
}
