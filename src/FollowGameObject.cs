using UnityEngine;

/// <summary>
/// An object that follows another each frame (after the others moved); subclasses say how.
/// </summary>
public class FollowGameObject : MonoBehaviour
{
    public GameObject followObj;

    void LateUpdate()
    {
        UpdateFollow();
    }

    protected virtual void UpdateFollow()
    {
    }
}
