using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The game server stand-in, started in the test's process on free ports with the sample replies
/// files named (from stubs/GameServer/replies/) and then the test's own replies, later ones winning.
/// </summary>
public sealed class ServerStandIn
{
    public readonly int centerPort;
    public readonly int gamePort;
    static readonly HashSet<int> handedOut = new HashSet<int>();

    /// <summary>Each entry is the name of a sample replies file ("login") or a replies JSON text.</summary>
    public ServerStandIn(params string[] replies)
    {
        List<string> args = new List<string> { "", "" };
        foreach (string entry in replies)
        {
            if (entry.TrimStart().StartsWith("{"))
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, entry);
                args.Add(file);
            }
            else
                args.Add(Path.Combine(AppContext.BaseDirectory, "replies", entry + ".json"));
        }
        // A port found free can be taken before the stand-in listens on it: then it starts again on others.
        while (true)
        {
            centerPort = FreePort();
            gamePort = FreePort();
            args[0] = centerPort.ToString();
            args[1] = gamePort.ToString();
            string[] run = args.ToArray();
            Exception failed = null;
            new Thread(() =>
            {
                try { GameServer.Program.Main(run); }
                catch (SocketException e) { failed = e; }
            }) { IsBackground = true }.Start();
            int center = centerPort, game = gamePort;
            Until(() => failed != null || Accepts(center) && Accepts(game));
            if (failed == null)
                return;
        }
    }

    /// <summary>Waits, up to a generous limit, until the condition holds.</summary>
    static void Until(Func<bool> condition)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
                throw new TimeoutException("the condition did not come true");
            Thread.Sleep(10);
        }
    }

    static bool Accepts(int port)
    {
        try
        {
            using (TcpClient probe = new TcpClient())
                probe.Connect(IPAddress.Loopback, port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    static int FreePort()
    {
        while (true)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            lock (handedOut)
                if (handedOut.Add(port))
                    return port;
        }
    }
}
