using CrystalNetClient;

/// <summary>
/// Request 32/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C2010_MineCave_QueryCaveList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x20, 0x10, new { });
    }
}
