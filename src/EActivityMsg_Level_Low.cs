/// <summary>
/// Minor ids of the lower honor arena replies (major EGameType_Level_Low.Activity).
/// </summary>
public enum EActivityMsg_Level_Low
{
    GloryArenaRankList = 32
}
