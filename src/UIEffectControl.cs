using System.Collections;
using UnityEngine;

/// <summary>
/// The UI's effect helper: the shade that stands over the UI while an effect plays (the back key is
/// ignored meanwhile), and effects that fly to a point.
/// </summary>
public class UIEffectControl : MonoBehaviour
{
    static UIEffectControl control;
    bool shade;

    public static UIEffectControl Instance
    {
        get
        {
            if (control == null)
            {
                GameObject go = new GameObject("UIEffectControl");
                DontDestroyOnLoad(go);
                control = go.AddComponent<UIEffectControl>();
            }
            return control;
        }
    }

    public void ShadeNGUI(bool show)
    {
        shade = show;
    }

    public bool GetShade()
    {
        return shade;
    }

    /// <summary>Flies the effect to the position over the time, then runs the callback; with shade,
    /// the shade stands while it flies.</summary>
    public void PlayMovingEffect(string effectName, float time, EventDelegate.Callback onEnd, Vector3 position, bool withShade, bool unique)
    {
        StartCoroutine(Fly(time, onEnd, withShade));
    }

    IEnumerator Fly(float time, EventDelegate.Callback onEnd, bool withShade)
    {
        if (withShade)
            ShadeNGUI(true);
        yield return new WaitForSeconds(time);
        if (withShade)
            ShadeNGUI(false);
        onEnd();
    }
}
