/*
 * Copies the followed object's world position each update, doing nothing while none is set.
 */
using UnityEngine;

public class NormalFollowObject : FollowGameObject
{
    protected override void UpdateFollow()
    {
        if (followObj != null)
        {
            transform.position = followObj.transform.position;
        }
    }
}
