using System.Collections;
using UnityEngine;

/// <summary>
/// An effect that flies along a path (iTween arguments "path", "time", "delay"): it is at the path's
/// end at once, and runs OnFinished when its flight time is over.
/// </summary>
public class UIPathEffect : UINormalEffect
{
    public static UIPathEffect BeginEffect(BaseWindow owner, string effectName, GameObject start, Hashtable args, bool unique = false)
    {
        UIPathEffect effect = Begin<UIPathEffect>(effectName, start, unique);
        Vector3[] path = args["path"] as Vector3[];
        if (path != null && path.Length > 0)
            effect.transform.position = path[path.Length - 1];
        effect.EndAfter(Seconds(args, "delay") + Seconds(args, "time"));
        return effect;
    }

    static float Seconds(Hashtable args, string key)
    {
        return args[key] is float seconds ? seconds : 0f;
    }
}
