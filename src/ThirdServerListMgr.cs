using System.Collections.Generic;
using LitJson;

/// <summary>
/// A server list given by the platform (or by the "entestserverList" text in test builds) instead
/// of the account server: JSON {"servers":[{"id","name","ip","port"}…], "recommend":[ids]}.
/// </summary>
public class ThirdServerListMgr : PluginSingleton<ThirdServerListMgr>
{
    private class ServerConfig
    {
        public List<ServerInfo> servers = new List<ServerInfo>();
        public List<int> recommend = new List<int>();
    }

    public Dictionary<int, ServerInfo> crystalServerList = new Dictionary<int, ServerInfo>();
    public List<int> enRecommentLast = new List<int>();

    public void Init(string _config)
    {
        ServerConfig config = JsonMapper.ToObject<ServerConfig>(_config);
        crystalServerList.Clear();
        foreach (ServerInfo server in config.servers)
        {
            crystalServerList[server.id] = server;
        }
        enRecommentLast = config.recommend;
    }
}
