using System;
using UnityEngine;

/// <summary>
/// The fight camera: it follows a target at a distance and angles, can change them for a while
/// (a close-up), and can run a camera tour. Its state is what the fight and the views read.
/// </summary>
public class OrbitFollowCameraCtrl
{
    public static OrbitFollowCameraCtrl inst = new OrbitFollowCameraCtrl();

    // Whether the camera follows the fight at all.
    public bool start;
    public bool isInAutoBattle;
    public bool checkIsArrive;
    public Transform traceTarget;
    public float destDistance;
    public float destCameraRotUp;
    public float destCameraRotSide;
    public float moveDampingDuration;
    public Vector3 offset;
    // Puts the camera back after a skill close-up.
    public Action skillResetHandle;

    private string tourName;
    private float tourEndTime;
    private const float TourTime = 3f;

    public void SetTraceTarget(Transform target, bool immediately)
    {
        traceTarget = target;
    }

    /// <summary>
    /// Moves the camera to target at the given distance and angles for showTime seconds (scaled by
    /// the game speed).
    /// </summary>
    public void ChangeInRealTime(Transform target, float distance, float rotUp, float rotSide, float showTime, float speed)
    {
        traceTarget = target;
        destDistance = distance;
        destCameraRotUp = rotUp;
        destCameraRotSide = rotSide;
    }

    /// <summary>
    /// Starts the named camera tour, which lasts a few seconds.
    /// </summary>
    public void TourCamera(string name)
    {
        tourName = name;
        tourEndTime = Time.time + TourTime;
    }

    public bool IsInTour()
    {
        return tourName != null && Time.time < tourEndTime;
    }
}
