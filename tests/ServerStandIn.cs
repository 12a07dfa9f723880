using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>The game server stand-in, started in the test's process on free ports with the replies the
/// test gives; GAME_PORT in them stands for the game port.</summary>
public sealed class ServerStandIn
{
    public readonly int centerPort = FreePort();
    public readonly int gamePort = FreePort();

    public ServerStandIn(string repliesJson)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, repliesJson.Replace("GAME_PORT", gamePort.ToString()));
        string[] args = { centerPort.ToString(), gamePort.ToString(), file };
        new Thread(() => GameServer.Program.Main(args)) { IsBackground = true }.Start();
        Until(() => Accepts(centerPort) && Accepts(gamePort));
    }

    /// <summary>Waits, up to a generous limit, until the condition holds; the action runs between checks.</summary>
    public static void Until(Func<bool> condition, Action between = null)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
                throw new TimeoutException("the condition did not come true");
            between?.Invoke();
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
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
