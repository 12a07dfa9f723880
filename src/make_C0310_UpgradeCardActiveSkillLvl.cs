using CrystalNetClient;

/// <summary>
/// Request 3/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C0310_UpgradeCardActiveSkillLvl
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x03, 0x10, new { cardSid });
    }
}
