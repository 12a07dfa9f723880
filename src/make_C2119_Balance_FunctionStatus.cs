using CrystalNetClient;

/// <summary>
/// Request 33/25 to the game server: send it through Launch.session.
/// </summary>
public class make_C2119_Balance_FunctionStatus
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x19, new { });
    }
}
