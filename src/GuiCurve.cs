using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs named value curves: a value going from `from` to `to` over `time` seconds (real time, so a
/// slowed game does not slow it), reported each frame, then the end action. Launch.Update steps them
/// (UpdateCurveInfo); a new curve of the same name replaces the old one.
/// </summary>
public static class GuiCurve
{
    private class Curve
    {
        public float startTime;
        public float time;
        public float from;
        public float to;
        public Action<float> onValue;
        public Action onEnd;
    }

    private static readonly Dictionary<string, Curve> curves = new Dictionary<string, Curve>();

    /// <summary>
    /// Starts curve `name`; curveName names its shape, which is linear here.
    /// </summary>
    public static void StartCurve(string name, string curveName, float time, float from, float to, Action<float> onValue, Action onEnd = null)
    {
        Curve curve = new Curve();
        curve.startTime = Time.realtimeSinceStartup;
        curve.time = time;
        curve.from = from;
        curve.to = to;
        curve.onValue = onValue;
        curve.onEnd = onEnd;
        curves[name] = curve;
    }

    public static void UpdateCurveInfo()
    {
        foreach (KeyValuePair<string, Curve> pair in new List<KeyValuePair<string, Curve>>(curves))
        {
            Curve curve = pair.Value;
            float t = curve.time > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - curve.startTime) / curve.time) : 1f;
            if (curve.onValue != null)
            {
                curve.onValue(curve.from + (curve.to - curve.from) * t);
            }
            if (t >= 1f && curves.ContainsKey(pair.Key) && curves[pair.Key] == curve)
            {
                curves.Remove(pair.Key);
                if (curve.onEnd != null)
                {
                    curve.onEnd();
                }
            }
        }
    }
}
