using CrystalNetClient;

/// <summary>
/// Request 12/172 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cac_CrystalDrawPartInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0c, 0xac, new { });
    }
}
