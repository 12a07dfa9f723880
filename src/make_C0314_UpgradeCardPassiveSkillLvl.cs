using CrystalNetClient;

/// <summary>
/// Request 3/20 to the game server: send it through Launch.session.
/// </summary>
public class make_C0314_UpgradeCardPassiveSkillLvl
{
    public static NetworkPacket Make(long cardSid, int index)
    {
        return NetworkPacket.Make(0x03, 0x14, new { cardSid, index });
    }
}
