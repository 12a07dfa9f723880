/// <summary>
/// The activity an activity notice points at; the activity window opens on its tab.
/// </summary>
public enum ActNoticeType
{
    PerdayConsume,
    AccumRecharge,
    OnceRecharge,
    TimeLimitDrawCard,
    RechargeLottery,
    ConsumeLottery,
    FlameGoldRank,
}
