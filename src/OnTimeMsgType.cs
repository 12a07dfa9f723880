/// <summary>The clock messages of OnTimeMsg.</summary>
public enum OnTimeMsgType
{
    /// <summary>Each second (Launch's clock), and each minute, hour and day of it.</summary>
    ONE_SECOND,
    ONE_MINUTE,
    ONE_HOUR,
    ONE_DAY,
    /// <summary>Every tenth ONE_SECOND.</summary>
    X10Second,
}
