/*
 * Creates a new GameObject named NoEntryObj and returns its T component.
 */
using UnityEngine;

public class NoEntryObj : MonoBehaviour
{
    public static T Create<T>() where T : NoEntryObj
    {
        T _obj = Unity.GetComponent<T>(new GameObject() { name = "NoEntryObj" }, true);
        return _obj;
    }
}
