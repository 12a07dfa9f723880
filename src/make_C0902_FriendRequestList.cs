using CrystalNetClient;

/// <summary>
/// Request 9/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C0902_FriendRequestList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x09, 0x02, new { });
    }
}
