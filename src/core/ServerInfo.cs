namespace core
{
    /// <summary>
    /// A game server in the server list (R_ServerList): where to connect and its state.
    /// </summary>
    public class ServerInfo
    {
        public class data
        {
            public int id;
            public string name;
            public string ip;
            public int port;
            public ServerStatus status;
        }
    }
}
