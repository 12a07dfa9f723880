// Stand-in for the NGUI library: NGUITools, the helpers for children, components, activity and layers.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab placed under the parent at its origin, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A child object holding a sprite of the given name (nothing is drawn, the atlas is not kept).</summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        GameObject child = new GameObject("Sprite");
        child.layer = go.layer;
        child.transform.SetParent(go.transform, false);
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        return comp;
    }

    /// <summary>The game's build of NGUI also takes any component for its game object.</summary>
    public static T AddMissingComponent<T>(this Component component) where T : Component
    {
        return AddMissingComponent<T>(component.gameObject);
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go)
            go.SetActive(state);
    }

    public static bool GetActive(this GameObject go)
    {
        return go && go.activeInHierarchy;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayer(child.gameObject, layer);
    }

    /// <summary>The camera on an object of that layer, else any camera; null when the scene has none.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        Camera[] cameras = Object.FindObjectsOfType<Camera>();
        foreach (Camera cam in cameras)
            if (cam.gameObject.layer == layer)
                return cam;
        return cameras.Length > 0 ? cameras[0] : null;
    }

    /// <summary>The object's component of that type if it has one; unlike GetComponent never makes one on a placeholder.</summary>
    internal static T Existing<T>(GameObject go) where T : class
    {
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>The active children of a grid or table, in hierarchy order or by name.</summary>
    internal static List<Transform> ActiveChildren(Transform parent, bool byName)
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in parent)
            if (child.gameObject.activeSelf)
                list.Add(child);
        if (byName)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
}
