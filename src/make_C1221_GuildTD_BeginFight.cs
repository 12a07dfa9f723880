using CrystalNetClient;

/// <summary>
/// Request 18/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C1221_GuildTD_BeginFight
{
    public static NetworkPacket Make(long ownerCid, int mineId, long mercenarySid)
    {
        return NetworkPacket.Make(0x12, 0x21, new { ownerCid, mineId, mercenarySid });
    }
}
