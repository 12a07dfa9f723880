using System;
using System.Globalization;

/// <summary>
/// Time conversions and the time texts windows show. A time stamp is in seconds since
/// 1970-01-01 UTC (FromUTCByTimeZone takes milliseconds); a time is shown in the device's zone.
/// </summary>
public static class TimeUtil
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// A server time in milliseconds since 1970-01-01 UTC as a time of the device's zone.
    /// </summary>
    public static DateTime FromUTCByTimeZone(long _milliseconds)
    {
        return Epoch.AddMilliseconds(_milliseconds).ToLocalTime();
    }

    /// <summary>
    /// A time stamp (seconds) as a time of the device's zone.
    /// </summary>
    public static DateTime TimeStampToDateTime(long _seconds)
    {
        return FromUTCByTimeZone(_seconds * 1000L);
    }

    /// <summary>
    /// A count-down in hours, minutes and seconds: 93784 gives "26:03:04"; below zero "00:00:00".
    /// </summary>
    public static string SecondsToTime_Twe(double _seconds)
    {
        long total = Math.Max(0L, (long)_seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60);
    }

    /// <summary>
    /// A long count-down, whole days first: 93784 gives "1d 02:03:04", 3600 gives "01:00:00".
    /// </summary>
    public static string SecondsToTime_One(double _seconds)
    {
        long total = Math.Max(0L, (long)_seconds);
        string time = SecondsToTime_Twe(total % 86400);
        return total >= 86400 ? (total / 86400) + "d " + time : time;
    }

    /// <summary>
    /// The time of day of a time stamp (seconds), "14:05", with its date first when _showDate:
    /// "2024-03-01 14:05".
    /// </summary>
    public static string SecondsToTimeEx(long _timeStamp, bool _showDate)
    {
        return TimeStampToDateTime(_timeStamp).ToString(_showDate ? "yyyy-MM-dd HH:mm" : "HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// How long ago a time stamp (seconds) was, before _now, in its largest whole unit: "3d",
    /// "5h", or minutes ("1min" at least).
    /// </summary>
    public static string TimeStampToMaxDesc(long _timeStamp, DateTime _now)
    {
        TimeSpan span = _now - TimeStampToDateTime(_timeStamp);
        if (span.TotalDays >= 1)
        {
            return (int)span.TotalDays + "d";
        }
        if (span.TotalHours >= 1)
        {
            return (int)span.TotalHours + "h";
        }
        return Math.Max(1, (int)span.TotalMinutes) + "min";
    }

    /// <summary>
    /// When an activity ends (a time stamp in seconds): "~ 2024/03/01 14:05".
    /// </summary>
    public static string GetActivityTime(long _endTimeStamp)
    {
        return GetActivityTime(TimeStampToDateTime(_endTimeStamp));
    }

    /// <summary>
    /// When an activity ends: "~ 2024/03/01 14:05".
    /// </summary>
    public static string GetActivityTime(DateTime _end)
    {
        return "~ " + DateText(_end, false);
    }

    /// <summary>
    /// An activity's time: "2024/03/01 14:05 ~ 2024/03/08 14:05", day before month in the
    /// European format ("01/03/2024 14:05 ~ …").
    /// </summary>
    public static string GetActivityTime(DateTime _begin, DateTime _end, bool _europeanDateFormat = false)
    {
        return DateText(_begin, _europeanDateFormat) + " ~ " + DateText(_end, _europeanDateFormat);
    }

    /// <summary>
    /// A full date and time followed by the area it is given for (the text "AREAKEY", e.g.
    /// "UTC+9"): "2024-03-01 14:05 UTC+9".
    /// </summary>
    public static string GetFullTimeStringByArea(DateTime _time, string _area)
    {
        return (_time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + _area).TrimEnd();
    }

    private static string DateText(DateTime _time, bool _europeanDateFormat)
    {
        return _time.ToString(_europeanDateFormat ? "dd/MM/yyyy HH:mm" : "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
    }
}
