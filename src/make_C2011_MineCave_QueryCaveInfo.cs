using CrystalNetClient;

/// <summary>
/// Request 32/17 to the game server: send it through Launch.session.
/// </summary>
public class make_C2011_MineCave_QueryCaveInfo
{
    public static NetworkPacket Make(long cid, int caveId)
    {
        return NetworkPacket.Make(0x20, 0x11, new { cid, caveId });
    }
}
