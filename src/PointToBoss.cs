/*
 * Each frame, when both targets are set, puts this object on the follow target and turns it to
 * face the point target. Heights are zeroed first, so the object does not tilt.
 */
using UnityEngine;

public class PointToBoss : MonoBehaviour
{
    public GameObject followTarget;
    public GameObject pointTarget;

    // Update is called once per frame
    void Update()
    {
        if (followTarget != null && pointTarget != null)
        {
            gameObject.transform.position = followTarget.transform.position;
            gameObject.transform.rotation = Quaternion.LookRotation(pointTarget.transform.position.SetY(0) - followTarget.transform.position.SetY(0));
        }
    }
}
