using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message bus keyed by an enum (WinMsg, Send and OnTimeMsg are the game's): listeners registered
/// for a message are called in the order they registered, on the sender's call; a listener that
/// throws is logged and the rest still run.
/// </summary>
public class MessageBus<TKey>
{
    static readonly Dictionary<TKey, List<BroadcastCallBack>> listeners = new Dictionary<TKey, List<BroadcastCallBack>>();

    /// <summary>Adds the listener unless it is registered already.</summary>
    public static void RegisterMsg(TKey type, BroadcastCallBack callback)
    {
        List<BroadcastCallBack> list;
        if (!listeners.TryGetValue(type, out list))
            listeners[type] = list = new List<BroadcastCallBack>();
        if (!list.Contains(callback))
            list.Add(callback);
    }

    public static void UnregisterMsg(TKey type, BroadcastCallBack callback)
    {
        List<BroadcastCallBack> list;
        if (listeners.TryGetValue(type, out list))
            list.Remove(callback);
    }

    public static void SendMsg(TKey type, params object[] _objs)
    {
        List<BroadcastCallBack> list;
        if (!listeners.TryGetValue(type, out list))
            return;
        foreach (BroadcastCallBack callback in list.ToArray())
        {
            try
            {
                callback(_objs);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
