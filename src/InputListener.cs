using UnityEngine;

/// <summary>
/// Turns the player's taps in a fight into ground and object clicks: a tap on a fighter's view is an
/// object click, any other tap a ground click (at the tapped point; the ground is the plane y = 0).
/// </summary>
public class InputListener : MonoBehaviour
{
    void Update()
    {
        if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
        {
            return;
        }
        Vector3 dest = Input.mousePosition.SetY(0);
        BaseObject target = null;
        foreach (BaseObject obj in Singleton<ObjectViewMgr>.Instance.objectViewList.Values)
        {
            if (SkillUtility.WithinTheRange(obj.position, dest, obj.actorView.GetRadius()))
            {
                target = obj;
                break;
            }
        }
        if (target != null)
        {
            OnClick_Object(target.gameObject, dest);
        }
        else
        {
            OnClick_Ground(dest);
        }
    }

    protected virtual void OnClick_Ground(Vector3 _dest)
    {
    }

    protected virtual void OnClick_Object(GameObject _object, Vector3 _dest)
    {
    }

    /// <summary>
    /// A debug hook for subclasses.
    /// </summary>
    protected virtual void OnTest()
    {
    }
}
