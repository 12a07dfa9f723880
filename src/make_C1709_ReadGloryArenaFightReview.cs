using CrystalNetClient;

/// <summary>
/// Request 23/9 to the game server: send it through Launch.session.
/// </summary>
public class make_C1709_ReadGloryArenaFightReview
{
    public static NetworkPacket Make(int serverId, long cid, long fightId)
    {
        return NetworkPacket.Make(0x17, 0x09, new { serverId, cid, fightId });
    }
}
