using CrystalNetClient;

/// <summary>
/// Request 10/82 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a52_GuildFinals_ChallengeInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0a, 0x52, new { });
    }
}
