using CrystalNetClient;

/// <summary>
/// Request 241/82 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af152_AccountMoveIn
{
    public static NetworkPacket Make(string account, string password)
    {
        return NetworkPacket.Make(0xf1, 0x52, new { account, password });
    }
}
