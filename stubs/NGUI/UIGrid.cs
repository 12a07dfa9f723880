// Stand-in for the NGUI library: the layouts UIGrid, UITable and UIWrapContent. Nothing is laid out:
// Reposition (at Start, or after repositionNow is set) only runs the table's onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    /// <summary>The active children in hierarchy order (the game's build of NGUI had it on UIGrid too).</summary>
    public List<Transform> children { get { return NGUITools.ActiveChildren(transform, false); } }

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
            Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
    }
}

public class UITable : MonoBehaviour
{
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public delegate void OnReposition();

    public OnReposition onReposition;
    public Sorting sorting = Sorting.None;
    public bool repositionNow;

    /// <summary>The active children, by name when sorted alphabetically, else in hierarchy order.</summary>
    public List<Transform> children { get { return NGUITools.ActiveChildren(transform, sorting == Sorting.Alphabetic); } }

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
            Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        onReposition?.Invoke();
    }
}

/// <summary>Hands each child to updateItem at Start (the game's build of NGUI named the callback
/// updateItem and gave it the child and its index).</summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnUpdateItem(GameObject go, int index);

    public OnUpdateItem updateItem;

    void Start()
    {
        int index = 0;
        foreach (Transform child in transform)
            updateItem?.Invoke(child.gameObject, index++);
    }
}
