using CrystalNetClient;

/// <summary>
/// Request 21/36 to the game server: send it through Launch.session.
/// </summary>
public class make_C1524_JinBiaoSaiAutoFightDetail
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x15, 0x24, new { });
    }
}
