using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 25/35 to the game server: send it through Launch.session.
/// </summary>
public class make_C1923_LowGloryArena_SaveFightReview
{
    public static NetworkPacket Make(long fightId, core.FightReviewInfo.data review, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x19, 0x23, new { fightId, review, checks });
    }
}
