/*
 * Guide arrow that stays near a followed object and points along the navigation-mesh path to a
 * target. Init places the arrow, aims it along the path and fades it in. Update eases the rotation
 * every frame. Every 0.1 seconds it recomputes the path, finds where the path leaves a circle of
 * GuideArrowDistance around the follower, and springs the arrow to that point. Hide fades the
 * arrow out and deactivates it when the fade ends. lastState stops Init from replaying the fade-in
 * while the arrow is already shown.
 */
using UnityEngine;

public class PointToTarget : MonoBehaviour
{
    /// <summary>
    /// Seconds between path recalculations in Update.
    /// </summary>
    private float updateFace = 0.1f;

    public Renderer render;

    GameObject followTarget;
    GameObject pointTarget;

    Quaternion endRotation;
    Vector3 endPos;

    NavMeshPath path = new NavMeshPath();
    float curTime;

    bool lastState = false;

    void Awake()
    {
        // Replaces any value set on the public field with the renderer of the child named Arrow.
        render = gameObject.GetChildControl<Renderer>("Arrow");
    }

    public void Init(GameObject _followTarget, GameObject _pointTarget)
    {
        followTarget = _followTarget;
        pointTarget = _pointTarget;

        gameObject.transform.position = followTarget.transform.position;
        endPos = followTarget.transform.position;

        // An area mask of -1 allows every navigation area.
        NavMesh.CalculatePath(followTarget.transform.position, pointTarget.transform.position, -1, path);
        if (path != null && path.status == NavMeshPathStatus.PathComplete)
        {
            // Aims from the follower toward the second corner, the first point after the path's
            // start.
            endRotation = Quaternion.LookRotation(path.corners[1] - followTarget.transform.position);
            gameObject.transform.rotation = endRotation;
        }

        gameObject.SetActive(true);
        if (lastState == false)
            ShowEffect();
        lastState = true;


    }

    public void Hide()
    {
        lastState = false;
        HideEffect();
    }

    void Update()
    {
        if (followTarget != null && pointTarget != null)
        {
            // With a factor of 5 times the frame time, at 60 fps each frame covers about 0.083 of
            // the remaining angle.
            transform.rotation = Quaternion.Lerp(transform.rotation, endRotation, 5f * Time.deltaTime);


            curTime += Time.deltaTime;
            if (curTime > updateFace)
            {
                // The timer is reset to zero rather than reduced by the interval, so each gap is
                // slightly longer than 0.1 seconds.
                curTime = 0;
                NavMesh.CalculatePath(followTarget.transform.position, pointTarget.transform.position, -1, path);
                if (path != null && path.status == NavMeshPathStatus.PathComplete)
                {
                    PickUpPos();
                    // A spring of strength 5 starts only when the arrow is at least 0.01 away from
                    // the new point.
                    if ((transform.position - endPos).magnitude >= 0.01f)
                    {
                        SpringPosition.Begin(gameObject, endPos, 5f);
                    }
                }
            }
        }
    }

    private void PickUpPos()
    {
        // Finds the first corner whose horizontal distance from the follower is more than
        // GuideArrowDistance and takes the segment that ends there. If no corner is that far, the
        // first segment is kept. For example, with radius 3 and corners at distances 0, 2 and 5,
        // the segment runs from corner 1 to corner 2.
        if (path.corners.Length < 2)
            return;
        var linePosA = path.corners[0];
        var linePosB = path.corners[1];
        var circlePos = followTarget.transform.position.SetY(0);
        for (int i = 0; i < path.corners.Length; i++)
        {
            var tmp = path.corners[i];

            if (Vector3.Distance(tmp.SetY(0), circlePos) > PluginSingleton<GeneralDefine>.Instance.GuideArrowDistance)
            {
                linePosA = i > 0 ? path.corners[i - 1] : tmp;
                linePosB = tmp;
                break;
            }
        }

        endPos = GetPos(linePosA, linePosB, followTarget.transform.position, PluginSingleton<GeneralDefine>.Instance.GuideArrowDistance);
        endRotation = Quaternion.LookRotation(linePosB - linePosA);
    }

    private Vector3 GetPos(Vector3 linePosA, Vector3 linePosB, Vector3 circlePos, float radius)
    {
        // The result's height is the mean of the two endpoint heights; the intersection itself is
        // found in the x-z plane.
        var heigth = (linePosA.y + linePosB.y) / 2;
        linePosA = linePosA.SetY(0);
        linePosB = linePosB.SetY(0);
        circlePos = circlePos.SetY(0);
        var pos = LineInterCircle(new Vector2(linePosA.x, linePosA.z),
            new Vector2(linePosB.x, linePosB.z),
            new Vector2(circlePos.x, circlePos.z),
            radius);

        return new Vector3(pos.x, heigth, pos.y);
    }

    private Vector2 LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, float Radius2)
    {
        // Projects the center onto the line through the two points, then moves from that foot
        // toward ptEnd by the half-chord sqrt(r²-d²). Example: start (0,0), end (10,0), center
        // (2,0), radius 3 gives foot (2,0), half-chord 3, and result (5,0). If the line lies
        // farther than the radius from the center, the square root is taken of a negative number
        // and yields NaN.
        var dir = ptStart - ptEnd;
        var center2start = ptCenter - ptEnd;
        var len = dir.magnitude;
        var c2nlen = center2start.magnitude;
        var dot = Vector2.Dot(dir, center2start);
        var cosa = dot / (len * c2nlen);
        var dirlen = c2nlen * cosa;

        var middNsect = ptEnd + dirlen * dir.normalized;

        var middNC = (middNsect - ptCenter).magnitude;
        var interDis = Mathf.Sqrt(Radius2 * Radius2 - middNC * middNC);
        var interpoint = middNsect - dir.normalized * interDis;
        return interpoint;

    }
    /// <summary>
    /// 显示特效
    /// </summary>
    private void ShowEffect()
    {
        if (render == null)
        {
            Debug.LogError("null");
            return;
        }
        // Each value the curve reports is written as the fourth component of _echoRGBA on every
        // material of the renderer.
        GuiCurve.StartCurve("fadeout", "RaidalBlurFadeout", 0.2f, 1, 0, (_value) =>
            {
                if (render == null)
                    return;
                foreach (var material in render.materials)
                {
                    material.SetVector("_echoRGBA", new Vector4(1, 1, 1, _value));
                }
            }, () =>
            {

            });
    }
    /// <summary>
    /// 隐藏特效
    /// </summary>
    private void HideEffect()
    {
        // Without a renderer the object is deactivated at once. Otherwise it is deactivated in the
        // completion callback after the curve runs from 0 to 1.
        if (render == null)
        {
            gameObject.SetActive(false);

            Debug.LogError("null");
            return;
        }
        GuiCurve.StartCurve("fadeout", "RaidalBlurFadeout", 0.2f, 0, 1, (_value) =>
        {
            if (render == null)
                return;
            foreach (var material in render.materials)
            {
                material.SetVector("_echoRGBA", new Vector4(1, 1, 1, _value));
            }
        }, () =>
            {
                gameObject.SetActive(false);
            });
    }
}
