using UnityEngine;

/// <summary>
/// The component on a window prefab's root: the open tweens (fade and scale) played each time the
/// window opens, and the object the window's coroutines run on.
/// </summary>
public class UIWindow : MonoBehaviour
{
    /// <summary>The prefab's scale against the design screen.</summary>
    public float Ratio = 1f;
    /// <summary>False keeps the window open on a click outside it.</summary>
    public bool closeOnBlur = true;
    /// <summary>The root's tweens, played forward from their start each time the window opens.</summary>
    public TweenAlpha tweenAlpha;
    public TweenScale tweenScale;

    internal void PlayOpen()
    {
        foreach (UITweener tween in new UITweener[] { tweenAlpha, tweenScale })
        {
            if (tween == null)
                continue;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
