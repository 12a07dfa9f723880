using CrystalNetClient;

/// <summary>
/// Request 17/176 to the game server: send it through Launch.session.
/// </summary>
public class make_C11b0_PetChipList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x11, 0xb0, new { });
    }
}
