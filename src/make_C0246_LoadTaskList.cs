using CrystalNetClient;

/// <summary>
/// Request 2/70 to the game server: send it through Launch.session.
/// </summary>
public class make_C0246_LoadTaskList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x46, new { });
    }
}
