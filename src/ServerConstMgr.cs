/*
 * Holds the server's constants, keyed by DBConstGameType, from the 2/80 reply. Init registers the
 * handler, Send_QueryDBConst asks for them, and each reply replaces the whole table that GetValue
 * reads. Clear unregisters the handler and empties the table.
 */
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The server's constants for the client (DBConst, 2/80), by DBConstGameType.
/// </summary>
public class ServerConstMgr : Singleton<ServerConstMgr>
{
    private readonly Dictionary<DBConstGameType, string> values = new Dictionary<DBConstGameType, string>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 80, S0250_QueryDBConst, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 80, S0250_QueryDBConst);
        values.Clear();
    }

    public void Send_QueryDBConst()
    {
        Session.session.Send(make_C0250_QueryDBConst.Make());
    }

    /// <summary>
    /// A constant's value, or null when the server gave none.
    /// </summary>
    public string GetValue(DBConstGameType _type)
    {
        string value;
        return values.TryGetValue(_type, out value) ? value : null;
    }

    private void S0250_QueryDBConst(NetworkPacket _msg)
    {
        S_QueryDBConst.data data = _msg.GetPacketData<S_QueryDBConst.data>();
        // A constant missing from a newer reply reads as null afterwards; it does not keep its old
        // value.
        values.Clear();
        foreach (core.DBConst.data item in data.items)
        {
            // The indexer overwrites rather than throwing, so a type repeated in one reply keeps
            // its last value.
            values[(DBConstGameType)item.type] = item.value;
        }
    }
}
