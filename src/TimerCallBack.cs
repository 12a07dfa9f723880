/*
 * Keeps named timers in a static dictionary that one scene-surviving component ticks every frame;
 * the first StartTimer creates that component.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named timers: StartTimer calls the callback once the seconds have passed (again every that many
/// seconds when repeating) until StopTimer; starting a name anew replaces its timer. A real-time
/// timer counts time unslowed by Time.timeScale.
/// </summary>
public class TimerCallBack : MonoBehaviour
{
    class Timer
    {
        public float interval;
        public bool repeat;
        public bool realTime;
        public float left;
        public EventDelegate.Callback callback;
    }

    static TimerCallBack runner;
    static readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    public static void StartTimer(string name, float seconds, EventDelegate.Callback callback)
    {
        StartTimer(name, seconds, false, false, callback);
    }

    public static void StartTimer(string name, float seconds, bool repeat, EventDelegate.Callback callback)
    {
        StartTimer(name, seconds, repeat, false, callback);
    }

    public static void StartTimer(string name, float seconds, bool repeat, bool realTime, EventDelegate.Callback callback)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("TimerCallBack");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<TimerCallBack>();
        }
        // A fresh Timer replaces any timer under the same name, so restarting resets the
        // countdown.
        timers[name] = new Timer { interval = seconds, repeat = repeat, realTime = realTime, left = seconds, callback = callback };
    }

    public static void StopTimer(string name)
    {
        timers.Remove(name);
    }

    float lastRealTime;

    void Awake()
    {
        // Starts the real-time clock here so the first frame's step isn't all the time since
        // startup.
        lastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float realStep = Time.realtimeSinceStartup - lastRealTime;
        lastRealTime = Time.realtimeSinceStartup;
        // Iterates a copy, so callbacks may start or stop timers during the loop.
        foreach (KeyValuePair<string, Timer> entry in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer = entry.Value;
            // Skips entries stopped or replaced by an earlier callback in the same frame.
            if (!timers.TryGetValue(entry.Key, out Timer current) || current != timer)
                continue;
            timer.left -= timer.realTime ? realStep : Time.deltaTime;
            if (timer.left > 0f)
                continue;
            if (timer.repeat)
                timer.left += timer.interval;
            else
                timers.Remove(entry.Key);
            timer.callback();
        }
    }
}
