/*
 * Creates a new GameObject named PortalObj and returns its T component.
 */
using UnityEngine;

public class PortalObj : MonoBehaviour
{
    public static T Create<T>() where T : PortalObj
    {
        T _obj = Unity.GetComponent<T>(new GameObject() { name = "PortalObj" }, true);
        return _obj;
    }
}
