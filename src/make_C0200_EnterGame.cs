using CrystalNetClient;

/// <summary>
/// Request 2/0 to the game server: send it through Launch.session.
/// </summary>
public class make_C0200_EnterGame
{
    public static NetworkPacket Make(string username, long uid, string sessionCode, string deviceId, string os, string platform, string version, string device, int serverId)
    {
        return NetworkPacket.Make(0x02, 0x00, new { username, uid, sessionCode, deviceId, os, platform, version, device, serverId });
    }
}
