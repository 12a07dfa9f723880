using UnityEngine;

/// <summary>
/// A part of a window handled on its own (a fight screen's panel, a table row): its object, shown
/// or hidden.
/// </summary>
public class UIProxy
{
    public GameObject go;

    public UIProxy(GameObject _go)
    {
        go = _go;
    }

    public GameObject GetGo()
    {
        return go;
    }

    public void Show(bool _show)
    {
        go.SetActive(_show);
    }
}
