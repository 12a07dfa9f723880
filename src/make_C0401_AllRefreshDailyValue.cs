using CrystalNetClient;

/// <summary>
/// Request 4/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0401_AllRefreshDailyValue
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x04, 0x01, new { });
    }
}
