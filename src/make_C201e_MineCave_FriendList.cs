using CrystalNetClient;

/// <summary>
/// Request 32/30 to the game server: send it through Launch.session.
/// </summary>
public class make_C201e_MineCave_FriendList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x20, 0x1e, new { });
    }
}
