using CrystalNetClient;

/// <summary>
/// Request 12/52 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c34_SubmitRechargeLottery
{
    public static NetworkPacket Make(int times)
    {
        return NetworkPacket.Make(0x0c, 0x34, new { times });
    }
}
