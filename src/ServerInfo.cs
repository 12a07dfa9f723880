using System;

/// <summary>
/// A game server as the login screens show it: the server-list entry (core.ServerInfo.data)
/// with its number label, load and opening time.
/// </summary>
public class ServerInfo
{
    public int id;
    public string number;
    public string name;
    public string ip;
    public int port;
    public ServerStatus status;
    public int load;
    public DateTime openTime;

    public void SetData(core.ServerInfo.data _data)
    {
        id = _data.id;
        number = _data.id.ToString();
        name = _data.name;
        ip = _data.ip;
        port = _data.port;
        status = _data.status;
        load = _data.load;
        openTime = PluginSingleton<VersionMgr>.Instance.serverNow.AddSeconds(_data.openTime);
    }
}
