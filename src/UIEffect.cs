using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An effect shown on a window's object (a glow, a burst): a copy of its asset ("Effect/" and its
/// name) placed under that object, named after the effect; the effect holds its place, scale and
/// life.
/// </summary>
public abstract class UIEffect : MonoBehaviour
{
    /// <summary>Run when the effect ends by itself (a normal effect at the end of its life).</summary>
    public List<EventDelegate> OnFinished = new List<EventDelegate>();

    /// <summary>Places the effect under the object; with unique, the object's effects of that kind go first.</summary>
    protected static T Begin<T>(string effectName, GameObject parent, bool unique) where T : UIEffect
    {
        if (unique)
            Stop<T>(parent);
        GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("Effect/" + effectName));
        go.name = effectName;
        return go.AddComponent<T>();
    }

    /// <summary>Removes the effects of that kind on the object and below it.</summary>
    protected static void Stop<T>(GameObject parent) where T : UIEffect
    {
        if (parent == null)
            return;
        foreach (T effect in parent.GetComponentsInChildren<T>(true))
            Destroy(effect.gameObject);
    }

    /// <summary>Draws the effect that many layers above the widgets around it: changes nothing the game reads.</summary>
    public void ForceBringToFront(int layers)
    {
    }

    public void ScaleEffect(float scale)
    {
        transform.localScale = transform.localScale * scale;
    }
}
