using CrystalNetClient;

/// <summary>
/// Request 11/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b03_RequestClientData
{
    public static NetworkPacket Make(int type)
    {
        return NetworkPacket.Make(0x0b, 0x03, new { type });
    }
}
