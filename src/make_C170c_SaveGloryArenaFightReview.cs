using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 23/12 to the game server: send it through Launch.session.
/// </summary>
public class make_C170c_SaveGloryArenaFightReview
{
    public static NetworkPacket Make(long fightId, core.FightReviewInfo.data review, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x17, 0x0c, new { fightId, review, checks });
    }
}
