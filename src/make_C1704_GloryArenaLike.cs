using CrystalNetClient;

/// <summary>
/// Request 23/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C1704_GloryArenaLike
{
    public static NetworkPacket Make(int serverId, long cid)
    {
        return NetworkPacket.Make(0x17, 0x04, new { serverId, cid });
    }
}
