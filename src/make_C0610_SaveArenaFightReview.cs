using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 6/16 to the game server: send it through Launch.session.
/// </summary>
public class make_C0610_SaveArenaFightReview
{
    public static NetworkPacket Make(long fightId, core.FightReviewInfo.data review, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x06, 0x10, new { fightId, review, checks });
    }
}
