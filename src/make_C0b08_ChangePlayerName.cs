using CrystalNetClient;

/// <summary>
/// Request 11/8 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b08_ChangePlayerName
{
    public static NetworkPacket Make(string name)
    {
        return NetworkPacket.Make(0x0b, 0x08, new { name });
    }
}
