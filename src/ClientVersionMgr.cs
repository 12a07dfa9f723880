using CrystalNetClient;
using c2g;
using UnityEngine;

/// <summary>
/// The client's version against the server's. On each connect of the game session the protocol
/// version (1/1, once) and the session key (1/2) are sent; the key's answer lets LoginMgr enter the
/// game (also after a reconnect). The version query at entry (1/6) gives the server's client
/// version (remoteVersion).
/// </summary>
public class ClientVersionMgr : Singleton<ClientVersionMgr>
{
    /// <summary>
    /// The protocol version this client speaks.
    /// </summary>
    private const int ProtoVersion = 1;

    public string remoteVersion = string.Empty;

    public string localVersion
    {
        get { return PluginSingleton<VersionMgr>.Instance.version; }
    }

    public ClientVersionMgr()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 1, S0101_CheckProtoVersion, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 2, S0102_DynamicKey, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 6, S0106_SendLoginMessage, true);
    }

    public void Send_CheckProtoVersion()
    {
        Session.session.Send(make_C0101_CheckProtoVersion.Make(ProtoVersion));
    }

    public void SendDynamicKey()
    {
        Session.session.Send(make_C0102_DynamicKey.Make(Session.encryptCopde));
    }

    public void Send_C0106_SendLoginMessage()
    {
        Session.session.Send(make_C0106_SendLoginMessage.Make(localVersion));
    }

    /// <summary>
    /// A client whose protocol the server does not speak is told to update.
    /// </summary>
    private void S0101_CheckProtoVersion(NetworkPacket _msg)
    {
        S_CheckProtoVersion.data data = _msg.GetPacketData<S_CheckProtoVersion.data>();
        if (!data.success)
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("update"), Application.Quit, null);
        }
    }

    private void S0102_DynamicKey(NetworkPacket _msg)
    {
        S_DynamicKey.data data = _msg.GetPacketData<S_DynamicKey.data>();
        if (data.success)
        {
            Singleton<LoginMgr>.Instance.EnterGame();
        }
    }

    private void S0106_SendLoginMessage(NetworkPacket _msg)
    {
        S_SendLoginMessage.data data = _msg.GetPacketData<S_SendLoginMessage.data>();
        remoteVersion = data.version;
    }
}
