using CrystalNetClient;

/// <summary>
/// Request 17/53 to the game server: send it through Launch.session.
/// </summary>
public class make_C1135_QueryGuildMercenaryCardEquipInfo
{
    public static NetworkPacket Make(long sId, long cid)
    {
        return NetworkPacket.Make(0x11, 0x35, new { sId, cid });
    }
}
