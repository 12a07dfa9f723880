// Stand-in for the NGUI library: UIRect, the base of widgets and panels, and UIWidget. Nothing is
// drawn or laid out: they hold the state the game sets on them.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    /// <summary>Anchors the rectangle to the object (null: to nothing); only the target is kept.</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        bottomAnchor.target = go != null ? go.transform : null;
    }

    public void ResetAnchors() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { Top, Left, Right, BottomLeft, Bottom }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }
}
