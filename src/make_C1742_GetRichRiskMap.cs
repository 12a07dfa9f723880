using CrystalNetClient;

/// <summary>
/// Request 23/66 to the game server: send it through Launch.session.
/// </summary>
public class make_C1742_GetRichRiskMap
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x42, new { });
    }
}
