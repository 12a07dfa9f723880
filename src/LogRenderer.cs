using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the exceptions the game logs (message and stack), for the error report Launch sends to
/// the platform zone's address. EngineLaunch starts it.
/// </summary>
public static class LogRenderer
{
    public static List<string> exceptionString = new List<string>();

    public static void Init()
    {
        Application.logMessageReceived -= OnLog;
        Application.logMessageReceived += OnLog;
    }

    private static void OnLog(string condition, string stackTrace, LogType type)
    {
        // The network threads log too.
        if (type == LogType.Exception)
        {
            lock (exceptionString)
            {
                exceptionString.Add(condition + "\n" + stackTrace);
            }
        }
    }
}
