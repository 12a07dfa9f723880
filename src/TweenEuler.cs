using UnityEngine;

/// <summary>A tween of the object's rotation, by Euler angles from one to the other (a full turn included).</summary>
public class TweenEuler : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
    }

    public static TweenEuler Begin(GameObject go, float duration, Vector3 euler)
    {
        TweenEuler comp = Begin<TweenEuler>(go, duration);
        comp.from = go.transform.localEulerAngles;
        comp.to = euler;
        comp.Play(true);
        return comp;
    }
}
