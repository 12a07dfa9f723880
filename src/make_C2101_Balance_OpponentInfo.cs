using CrystalNetClient;

/// <summary>
/// Request 33/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C2101_Balance_OpponentInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x01, new { });
    }
}
