// Stand-in for the NGUI library: UICamera, which sends the touch events (OnClick, OnPress...) to the
// object touched. There is no screen: the host names the object (see UIScreen).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;

    /// <summary>Sends the event to the object's behaviours if it is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj);
    }
}
