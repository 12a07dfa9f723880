// Stand-in for the iTween plug-in's iTweenPath: a named path of points set on an object of the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        paths[pathName] = this;
    }

    void OnDisable()
    {
        paths.Remove(pathName);
    }

    /// <summary>The points of the path of that name, or null when the scene has none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        return paths.TryGetValue(requestedName, out path) ? path.nodes.ToArray() : null;
    }
}
