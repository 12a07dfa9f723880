using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The open animation of a guess-chest: it runs to its pause point (pauseCall, where a chest can be
/// picked), and once a pick lets it go on, to its effect point (effectCall). With no animation to
/// play here, each point is reached on the next frame.
/// </summary>
public class ControlChests : MonoBehaviour
{
    public List<EventDelegate> pauseCall = new List<EventDelegate>();
    public List<EventDelegate> effectCall = new List<EventDelegate>();
    bool paused;

    void Update()
    {
        if (!paused)
        {
            paused = true;
            EventDelegate.Execute(pauseCall);
        }
        else if (effectCall.Count > 0)
        {
            List<EventDelegate> calls = new List<EventDelegate>(effectCall);
            effectCall.Clear();
            EventDelegate.Execute(calls);
        }
    }
}
