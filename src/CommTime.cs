using System;
using System.Globalization;

/// <summary>
/// The time stamps of the start-up log.
/// </summary>
public static class CommTime
{
    /// <summary>
    /// The device's time now, to the millisecond: "14:05:09.042".
    /// </summary>
    public static string GetNowTimeString()
    {
        return DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
}
