// Stand-in for the NGUI library: UIPanel, which holds widgets, and UIRoot, the top of the UI.
// Nothing is drawn or clipped.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int depth;
    public int sortingOrder;
    float panelAlpha = 1f;

    public override float alpha
    {
        get { return panelAlpha; }
        set { panelAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>The panel's corners: with no clipping and no screen, all at its position.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            return new[] { p, p, p, p };
        }
    }

    /// <summary>Nothing is clipped.</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        return true;
    }

    /// <summary>Brings the panel up to date at once (the game calls it): nothing to draw.</summary>
    public void Update() { }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
