using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Passes each reply to the handlers registered for its major and minor id, in the order they were
/// registered. Session.DiapatchAllMessage calls Dispatch on the main thread.
/// </summary>
public class ProtolHandler : PluginSingleton<ProtolHandler>
{
    public delegate void NetMessageHandler(NetworkPacket _msg);

    private readonly Dictionary<int, List<NetMessageHandler>> handlers = new Dictionary<int, List<NetMessageHandler>>();

    /// <summary>
    /// The game's modules pass _unique = true from their Init: then a handler that is already
    /// registered for the id is not added a second time, so an Init run again does not answer each
    /// reply twice. A handler stays until UnregisterHandler removes it.
    /// </summary>
    public void RegisterHandler(int _major, int _minor, NetMessageHandler _handler, bool _unique = false)
    {
        List<NetMessageHandler> list;
        if (!handlers.TryGetValue(Key(_major, _minor), out list))
        {
            list = new List<NetMessageHandler>();
            handlers[Key(_major, _minor)] = list;
        }
        if (_unique && list.Contains(_handler))
        {
            return;
        }
        list.Add(_handler);
    }

    public void UnregisterHandler(int _major, int _minor, NetMessageHandler _handler)
    {
        List<NetMessageHandler> list;
        if (handlers.TryGetValue(Key(_major, _minor), out list))
        {
            list.Remove(_handler);
        }
    }

    /// <summary>
    /// A handler may register or unregister handlers while it runs; the reply still reaches those
    /// that were registered when it arrived.
    /// </summary>
    public void Dispatch(NetworkPacket _packet)
    {
        List<NetMessageHandler> list;
        if (!handlers.TryGetValue(Key(_packet.major, _packet.minor), out list) || list.Count == 0)
        {
            UnityEngine.Debug.Log("No handler for reply " + _packet.major + "/" + _packet.minor);
            return;
        }
        foreach (NetMessageHandler handler in list.ToArray())
        {
            handler(_packet);
        }
    }

    private static int Key(int _major, int _minor)
    {
        return (_major << 8) | _minor;
    }
}
