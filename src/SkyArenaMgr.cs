/// <summary>
/// The sky arena (manual PvP): the result of the last fight for the result screen, and whether the
/// sky arena window has taken the player's win count since login.
/// </summary>
public class SkyArenaMgr : Singleton<SkyArenaMgr>
{
    public core.ProtoEnum.TJArenaFightResult result;
    public bool initWinNum = false;

    /// <summary>
    /// The sky arena's fight replies are ArenaCombatMgr's; this module registers none.
    /// </summary>
    public void Init()
    {
    }

    public void Clear()
    {
        result = 0;
        initWinNum = false;
    }
}
