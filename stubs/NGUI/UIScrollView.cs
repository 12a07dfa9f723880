// Stand-in for the NGUI library: UIScrollView, UIDragScrollView, UICenterOnChild and SpringPanel's
// finish callback. Nothing is dragged: a scroll view keeps its content where the game puts it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
    public UIProgressBar verticalScrollBar;

    /// <summary>Never: nothing is dragged.</summary>
    public bool isDragging { get { return false; } }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }

    public void ResetPosition() { }

    public void UpdatePosition() { }

    public void Press(bool pressed) { }
}

public class UIDragScrollView : MonoBehaviour { }

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
}

/// <summary>Centers a child of its object: the one asked for, or on Recenter the current or first
/// active child. The move is done at once, and onFinished runs.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    GameObject centered;

    public GameObject centeredObject { get { return centered; } }

    void Start()
    {
        Recenter();
    }

    public void Recenter()
    {
        Transform target = centered != null && centered.activeSelf && centered.transform.parent == transform ? centered.transform : null;
        if (target == null)
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf)
                {
                    target = child;
                    break;
                }
        if (target != null)
            CenterOn(target);
    }

    public void CenterOn(Transform target)
    {
        centered = target != null ? target.gameObject : null;
        if (centered != null)
            onFinished?.Invoke();
    }
}
