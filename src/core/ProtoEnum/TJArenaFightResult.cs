namespace core.ProtoEnum
{
    /// <summary>
    /// How a sky arena fight ended; the three win names are one result, the two loss names another.
    /// </summary>
    public enum TJArenaFightResult
    {
        ATTACK_WIN = 1,
        TJARENA_FIGHTRESULT_WIN = 1,
        tj_arena_pk_player_win = 1,
        TJARENA_FIGHTRESULT_LOST = 2,
        tj_arena_pk_player_lose = 2
    }
}
