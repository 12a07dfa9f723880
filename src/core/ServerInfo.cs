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
            public int load;
            // Seconds until the server opens; 0 when it is open.
            public int openTime;
        }
    }
}
