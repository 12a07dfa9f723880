using CrystalNetClient;

/// <summary>
/// Request 3/19 to the game server: send it through Launch.session.
/// </summary>
public class make_C0313_UpgradeCardLeaderSkillLvl
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x03, 0x13, new { cardSid });
    }
}
