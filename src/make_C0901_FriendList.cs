using CrystalNetClient;

/// <summary>
/// Request 9/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0901_FriendList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x09, 0x01, new { });
    }
}
