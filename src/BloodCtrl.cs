using System;
using UnityEngine;

/// <summary>
/// A pickup (a potion here) that flies from a monster to its target; reaching it runs its effect
/// (the heal or energy the monster gives).
/// </summary>
public class BloodCtrl : MonoBehaviour
{
    /// <summary>
    /// Flies from `from` to the target object and runs onArrive, arriving at once.
    /// </summary>
    public void Init(Vector3 from, GameObject target, Action onArrive)
    {
        transform.position = target.transform.position;
        if (onArrive != null)
        {
            onArrive();
        }
    }
}
