using CrystalNetClient;

/// <summary>
/// Request 11/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b04_UpdateClientData
{
    public static NetworkPacket Make(int type, string value)
    {
        return NetworkPacket.Make(0x0b, 0x04, new { type, value });
    }
}
