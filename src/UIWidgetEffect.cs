using UnityEngine;

/// <summary>An effect that stays on a widget (a button's glow) until StopEffect.</summary>
public class UIWidgetEffect : UIEffect
{
    /// <summary>The owner is the window showing it; with unique, the object's widget effects go first.</summary>
    public static UIWidgetEffect BeginEffect(BaseWindow owner, string effectName, GameObject parent, bool unique = false)
    {
        return Begin<UIWidgetEffect>(effectName, parent, unique);
    }

    public static void StopEffect(GameObject parent)
    {
        Stop<UIWidgetEffect>(parent);
    }
}
