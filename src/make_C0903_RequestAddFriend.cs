using CrystalNetClient;

/// <summary>
/// Request 9/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C0903_RequestAddFriend
{
    public static NetworkPacket Make(string name)
    {
        return NetworkPacket.Make(0x09, 0x03, new { name });
    }
}
