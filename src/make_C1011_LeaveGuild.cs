using CrystalNetClient;

/// <summary>
/// Request 16/17 to the game server: send it through Launch.session.
/// </summary>
public class make_C1011_LeaveGuild
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x11, new { });
    }
}
