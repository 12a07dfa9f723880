using System;
using UnityEngine;

/// <summary>
/// A skill's bullet: it flies from its caster to the skill's target (or cast point), then runs the
/// hit action and the end action and is destroyed. It arrives on its first frame.
/// </summary>
public class BulletBasic : MonoBehaviour
{
    private Action onHit;
    private Action onDestroy;
    private Vector3 dest;

    public void Init(BaseFightObj caster, SkillActualInfo info, string effectName, Action hitCallBack, Action destroyCallBack)
    {
        onHit = hitCallBack;
        onDestroy = destroyCallBack;
        dest = info.target != null ? info.target.position : info.castPos;
        transform.position = caster.position;
    }

    void Update()
    {
        transform.position = dest;
        Action hit = onHit;
        Action end = onDestroy;
        onHit = null;
        onDestroy = null;
        if (hit != null)
        {
            hit();
        }
        if (end != null)
        {
            end();
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
