using CrystalNetClient;

/// <summary>
/// Request 5/64 to the game server: send it through Launch.session.
/// </summary>
public class make_C0540_QueryEndlessInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x40, new { });
    }
}
