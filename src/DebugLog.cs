using UnityEngine;

/// <summary>
/// The trace of the login steps, written to the log.
/// </summary>
public static class DebugLog
{
    public static void AddLog(string _log)
    {
        Debug.Log("DebugLog: " + _log);
    }
}
