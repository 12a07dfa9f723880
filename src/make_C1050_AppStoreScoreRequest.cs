using CrystalNetClient;

/// <summary>
/// Request 16/80 to the game server: send it through Launch.session.
/// </summary>
public class make_C1050_AppStoreScoreRequest
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x50, new { });
    }
}
