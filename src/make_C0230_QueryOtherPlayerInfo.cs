using CrystalNetClient;

/// <summary>
/// Request 2/48 to the game server: send it through Launch.session.
/// </summary>
public class make_C0230_QueryOtherPlayerInfo
{
    public static NetworkPacket Make(int serverId, long cid, int teamType)
    {
        return NetworkPacket.Make(0x02, 0x30, new { serverId, cid, teamType });
    }
}
