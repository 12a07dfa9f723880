// Stand-in for the NGUI library: EventDelegate, the callback lists of buttons, toggles and tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;
    bool oneShot;

    EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    /// <summary>Adds the callback unless the list holds it already; a one-shot entry leaves the list once run.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            Debug.LogWarning("Attempting to add a callback to a list that's null");
            return null;
        }
        foreach (EventDelegate d in list)
            if (d != null && Equals(d.callback, callback))
                return d;
        EventDelegate added = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(added);
        return added;
    }

    /// <summary>Makes the callback the list's only entry.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        EventDelegate d = new EventDelegate(callback);
        list.Clear();
        list.Add(d);
        return d;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null && Equals(list[i].callback, callback))
            {
                list.RemoveAt(i);
                return true;
            }
        return false;
    }

    /// <summary>Runs the list in order; an entry that throws is logged and the rest still run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate d = list[i];
            if (d == null)
            {
                list.RemoveAt(i);
                continue;
            }
            try
            {
                d.callback?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (i >= list.Count)
                break;
            if (list[i] != d)
                continue;
            if (d.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            i++;
        }
    }
}
