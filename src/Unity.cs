using UnityEngine;

/// <summary>The game's static helpers on engine objects.</summary>
public static class Unity
{
    public static Vector3 SetY(Vector3 v, float y)
    {
        return v.SetY(y);
    }

    /// <summary>The object's T; with add, one is added when it has none.</summary>
    public static T GetComponent<T>(GameObject go, bool add) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null && add)
            component = go.AddComponent<T>();
        return component;
    }

    /// <summary>Sets the speed of every animation and animator on the object and below it (0 pauses them).</summary>
    public static void ChangeObjectAnimSpeed(GameObject go, float speed)
    {
        foreach (Animation anim in go.GetComponentsInChildren<Animation>(true))
            ChangeAnimationSpeed(anim, speed);
        foreach (Animator animator in go.GetComponentsInChildren<Animator>(true))
            animator.speed = speed;
    }

    public static void ChangeAnimationSpeed(Animation anim, float speed)
    {
        foreach (AnimationState state in anim)
            state.speed = speed;
    }
}
