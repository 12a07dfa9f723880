using UnityEngine;

/// <summary>
/// Receives an actor's animation events; a bullet-time event slows the game until its end.
/// </summary>
public class AnimEventRec : MonoBehaviour
{
    public bool inBulletTime;

    /// <summary>
    /// Ends a bullet time the actor's animation started (the actor died or stopped casting).
    /// </summary>
    public void OnBulletTimeEnd()
    {
        inBulletTime = false;
    }
}
