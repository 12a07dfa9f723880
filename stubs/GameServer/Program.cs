// Stand-in for the game's servers (the account/center server and the game server): it answers each
// request with the messages a replies file lists for it and holds no game rules.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// dotnet run --project stubs/GameServer -- CENTER_PORT GAME_PORT REPLIES_FILE...
    /// Listens on 127.0.0.1: the center port stands in for the account server (the client's
    /// MJSession), the game port for the game server a server-list entry points at (its session).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: GameServer CENTER_PORT GAME_PORT REPLIES_FILE...");
                return 2;
            }
            Replies replies = new Replies();
            for (int i = 2; i < args.Length; i++)
            {
                replies.Load(args[i], int.Parse(args[1]));
            }
            TcpListener center = Listen(int.Parse(args[0]), "center", replies);
            TcpListener game = Listen(int.Parse(args[1]), "game", replies);
            Console.Error.WriteLine("GameServer: center on " + center.LocalEndpoint + ", game on " + game.LocalEndpoint + ", replies from " + string.Join(" ", args, 2, args.Length - 2));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static TcpListener Listen(int _port, string _side, Replies _replies)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Thread accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Connection connection = new Connection(client, _side, _replies);
                    Thread serve = new Thread(connection.Serve);
                    serve.IsBackground = true;
                    serve.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
            return listener;
        }
    }
}
