using CrystalNetClient;

/// <summary>
/// Request 33/24 to the game server: send it through Launch.session.
/// </summary>
public class make_C2118_Balance_GiveUpChoose
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x18, new { });
    }
}
