using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is no MonoBehaviour (managers, dungeons): Launch puts it on its own
/// object at start.
/// </summary>
public class CoDelegator : MonoBehaviour
{
    public static CoDelegator Instance;

    public static Coroutine Coroutine(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }
}
