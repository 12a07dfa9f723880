// Stand-in for the Unity engine: the application, the device and the screen. Nothing is drawn and
// there is no device: a screenshot or a movie is only logged, a URL is only logged.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer, unlike Unity, which reports the running platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath
        {
            get
            {
                // Taken from GAME_PERSISTENT_PATH or a temp subfolder and created on each read,
                // unlike Unity's platform-chosen folder.
                string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH") ?? Path.Combine(Path.GetTempPath(), "game-persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("CaptureScreenshot " + filename + " (nothing is drawn)");
        }

        public static void Quit()
        {
            PlayerLoop.Quit();
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for each message Debug logs.</summary>
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        public static string deviceUniqueIdentifier
        {
            // GAME_DEVICE_ID or the machine name, unlike Unity's id derived from the device.
            get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? Environment.MachineName; }
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("PlayFullScreenMovie " + path + " (nothing is drawn)");
        }
    }

    public enum FullScreenMovieControlMode { CancelOnInput }
}
