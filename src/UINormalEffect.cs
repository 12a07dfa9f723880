using UnityEngine;

/// <summary>
/// An effect played once on an object: it starts after its delay, lasts its life time (0: it ends
/// once its delay is over), then runs OnFinished and goes. Its life is counted on the window manager's update, so it ends whatever
/// its object's state (an effect under a hidden panel ends too).
/// </summary>
public class UINormalEffect : UIEffect
{
    float endTime = float.MaxValue;

    /// <summary>The owner is the window showing it; with unique, the object's normal effects go first.</summary>
    public static UINormalEffect BeginEffect(BaseWindow owner, string effectName, GameObject parent, float delay = 0f, float lifeTime = 0f, bool unique = false)
    {
        UINormalEffect effect = Begin<UINormalEffect>(effectName, parent, unique);
        effect.EndAfter(delay + lifeTime);
        return effect;
    }

    public static void StopEffect(GameObject parent)
    {
        Stop<UINormalEffect>(parent);
    }

    /// <summary>Removes this effect.</summary>
    public void StopEffect()
    {
        Destroy(gameObject);
    }

    protected void EndAfter(float seconds)
    {
        endTime = Time.time + seconds;
        EventDelegate.Add(WindowManager.Instance.onUpdate, CheckLife);
    }

    void CheckLife()
    {
        if (this != null && Time.time < endTime)
            return;
        EventDelegate.Remove(WindowManager.Instance.onUpdate, CheckLife);
        if (this == null)
            return;
        endTime = float.MaxValue;
        EventDelegate.Execute(OnFinished);
        Destroy(gameObject);
    }
}
