/// <summary>
/// The unit GameMessage.GetDesc writes a count with: its text is the row "PluralUnit_" + name of
/// the language table, e.g. "{0} time|{0} times" (singular|plural).
/// </summary>
public enum PluralUnit
{
    None,
    Chinese,
    CiShu,
    CiShuSuffix,
    CiShuHeLvSuffix,
    CompleteCount,
    DollarNum,
    Ge,
    GeSuffix,
    XiaSuffix,
    TimesPerDay,
    TimesPerWeek,
    TimesPerMonth,
    TimesPerTwelveHour,
}
