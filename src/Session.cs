using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CrystalNetClient;
using LitJson;
using UnityEngine;

/// <summary>
/// A TCP connection to one of the game's servers: MJSession to the account (center) server, whose
/// address is in data/Settings.json, and session to the game server the player chose.
/// A packet on the wire is: major id (1 byte), minor id (1 byte), body length (4 bytes, big-endian),
/// body (the message's fields as UTF-8 JSON). Replies are read on a background thread and handed to
/// ProtolHandler on the main thread by DiapatchAllMessage, which Launch.Update calls every frame.
/// </summary>
public class Session
{
    public static Session MJSession;
    public static Session session;

    /// <summary>
    /// The key the game's server scrambled game-session bodies with; the bodies here are plain
    /// JSON, so it is only kept.
    /// </summary>
    public static int encryptCopde;

    public static EventDelegate.Callback TimerInSecond;

    /// <summary>
    /// Runs on the main thread after each frame's replies.
    /// </summary>
    public static List<EventDelegate> onUpdate = new List<EventDelegate>();

    // Connection events and replies from the reader threads, in arrival order.
    private static readonly ConcurrentQueue<Action> arrived = new ConcurrentQueue<Action>();

    public List<EventDelegate> onConnectCallback = new List<EventDelegate>();
    public List<EventDelegate> onSocketError = new List<EventDelegate>();

    public string domainName;
    public int port;

    private readonly bool isGameSession;
    private readonly string name;
    // Requests sent while not connected.
    private readonly List<NetworkPacket> waitList = new List<NetworkPacket>();
    private TcpClient client;
    private NetworkStream stream;

    /// <summary>
    /// The center session (_isGameSession false) takes its address from the settings and connects
    /// by itself on the first Send.
    /// </summary>
    public Session(bool _isGameSession, string _name)
    {
        isGameSession = _isGameSession;
        name = _name;
        if (!isGameSession)
        {
            JsonData settings = JsonMapper.ToObject(Resources.Load<TextAsset>("Settings").text);
            domainName = (string)settings["CenterServerIp"];
            port = (int)settings["CenterServerPort"];
        }
    }

    public string SocketAddress
    {
        get { return domainName + ":" + port; }
    }

    /// <summary>
    /// The number of requests waiting for a connection.
    /// </summary>
    public int WaitCount
    {
        get { return waitList.Count; }
    }

    public void Connect(string _ip, int _port)
    {
        Close();
        TcpClient tcp = new TcpClient();
        client = tcp;
        Thread reader = new Thread(() => Read(tcp, _ip, _port));
        reader.IsBackground = true;
        reader.Name = name;
        reader.Start();
    }

    /// <summary>
    /// Sends at once when connected; otherwise the request waits: the center session then connects
    /// and sends it, the game session keeps it for EnterGamePackage after a reconnect.
    /// </summary>
    public void Send(NetworkPacket _packet)
    {
        if (stream == null)
        {
            waitList.Add(_packet);
            if (!isGameSession && client == null)
            {
                Connect(domainName, port);
            }
            return;
        }
        try
        {
            byte[] body = Encoding.UTF8.GetBytes(_packet.body);
            byte[] bytes = new byte[6 + body.Length];
            bytes[0] = _packet.major;
            bytes[1] = _packet.minor;
            bytes[2] = (byte)(body.Length >> 24);
            bytes[3] = (byte)(body.Length >> 16);
            bytes[4] = (byte)(body.Length >> 8);
            bytes[5] = (byte)body.Length;
            body.CopyTo(bytes, 6);
            stream.Write(bytes, 0, bytes.Length);
        }
        catch (Exception e)
        {
            Lost(client, e.Message);
        }
    }

    public void EnterGamePackage()
    {
        List<NetworkPacket> waiting = new List<NetworkPacket>(waitList);
        waitList.Clear();
        foreach (NetworkPacket packet in waiting)
        {
            Send(packet);
        }
    }

    public void ClearSendPackage()
    {
        waitList.Clear();
    }

    public void Logout()
    {
        Close();
    }

    public static void LogoutAll()
    {
        if (MJSession != null)
        {
            MJSession.Logout();
        }
        if (session != null)
        {
            session.Logout();
        }
    }

    /// <summary>
    /// Runs, on the calling (main) thread, every connection event and reply that has arrived.
    /// </summary>
    public static void DiapatchAllMessage()
    {
        Action next;
        while (arrived.TryDequeue(out next))
        {
            next();
        }
        EventDelegate.Execute(onUpdate);
    }

    /// <summary>
    /// The prompt with a confirm and a cancel button, as the game's code asks the session for it.
    /// </summary>
    public static void ShowTooltip1(string _content, EventDelegate.Callback _sure, EventDelegate.Callback _cancel, bool _closeOnBlur)
    {
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(_content, _sure, _cancel, _closeOnBlur);
    }

    /// <summary>
    /// Whether the window of that class (e.g. "MainWindow") is open.
    /// </summary>
    public static bool CheckWindowHasOpen(string _className)
    {
        BaseWindow window = WindowManager.Instance.GetWindow(_className);
        return window != null && window.hasOpen;
    }

    private void Close()
    {
        if (client != null)
        {
            client.Close();
        }
        client = null;
        stream = null;
    }

    // Reader thread: connects, then queues each whole packet until the connection ends.
    private void Read(TcpClient _tcp, string _ip, int _port)
    {
        try
        {
            _tcp.Connect(_ip, _port);
            NetworkStream input = _tcp.GetStream();
            arrived.Enqueue(() => Connected(_tcp, input));
            byte[] head = new byte[6];
            while (ReadFully(input, head))
            {
                byte[] body = new byte[(head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5]];
                if (!ReadFully(input, body))
                {
                    break;
                }
                NetworkPacket packet = new NetworkPacket(head[0], head[1], Encoding.UTF8.GetString(body));
                arrived.Enqueue(() =>
                {
                    if (client == _tcp)
                    {
                        PluginSingleton<ProtolHandler>.Instance.Dispatch(packet);
                    }
                });
            }
            arrived.Enqueue(() => Lost(_tcp, "closed by the server"));
        }
        catch (Exception e)
        {
            arrived.Enqueue(() => Lost(_tcp, e.Message));
        }
    }

    private static bool ReadFully(Stream _input, byte[] _buffer)
    {
        int done = 0;
        while (done < _buffer.Length)
        {
            int count = _input.Read(_buffer, done, _buffer.Length - done);
            if (count <= 0)
            {
                return false;
            }
            done += count;
        }
        return true;
    }

    private void Connected(TcpClient _tcp, NetworkStream _stream)
    {
        if (client != _tcp)
        {
            return;
        }
        stream = _stream;
        Debug.Log(name + " connected to " + SocketAddress);
        if (!isGameSession)
        {
            EnterGamePackage();
        }
        EventDelegate.Execute(onConnectCallback);
    }

    // A connection that ends without Logout: the session closes and runs onSocketError. The center
    // session drops its waiting requests (the player asks again); the game session keeps them.
    private void Lost(TcpClient _tcp, string _reason)
    {
        if (client != _tcp || _tcp == null)
        {
            return;
        }
        Close();
        if (!isGameSession)
        {
            waitList.Clear();
        }
        Debug.LogWarning(name + " lost " + SocketAddress + ": " + _reason);
        EventDelegate.Execute(onSocketError);
    }
}
