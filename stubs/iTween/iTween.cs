// Stand-in for the iTween animation plug-in: only the members the game's code calls. Nothing moves
// over time: a move jumps to its end at once, and a shake, which ends where it began, changes nothing.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none }

    public enum EaseType { linear }

    /// <summary>The arguments given as name, value, name, value …</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Puts the object at "position" (world, or local with "islocal" true).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 position = (Vector3)args["position"];
        if (args["islocal"] is bool local && local)
            target.transform.localPosition = position;
        else
            target.transform.position = position;
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
    }
}
