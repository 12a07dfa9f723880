// Stand-in for the NGUI library: NGUIMath, NGUIText and RealTime, the maths, text and time helpers.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>The box around the enabled widgets under the transform, in its space: each widget
    /// its width by its height around its position (pivots and scale are not reckoned).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
                continue;
            Vector3 c = trans.InverseTransformPoint(w.transform.position);
            Vector3 lo = new Vector3(c.x - w.width * 0.5f, c.y - w.height * 0.5f, c.z);
            Vector3 hi = new Vector3(c.x + w.width * 0.5f, c.y + w.height * 0.5f, c.z);
            min = any ? new Vector3(Mathf.Min(min.x, lo.x), Mathf.Min(min.y, lo.y), Mathf.Min(min.z, lo.z)) : lo;
            max = any ? new Vector3(Mathf.Max(max.x, hi.x), Mathf.Max(max.y, hi.y), Mathf.Max(max.z, hi.z)) : hi;
            any = true;
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Moves from towards to as a spring of that strength does in deltaTime seconds.</summary>
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        if (deltaTime > 1f)
            deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float t = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
        return from + (to - from) * t;
    }
}

public static class NGUIText
{
    /// <summary>Nothing is drawn, so no line is too long: the text comes back as it is.</summary>
    public static bool WrapText(string text, out string finalText)
    {
        finalText = text;
        return true;
    }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }

    public static float deltaTime { get { return PlayerLoop.timeStep; } }
}
