namespace core.ProtoEnum
{
    /// <summary>
    /// The honor arena's stage (S_GetGloryArenaInfo.status), named in four ways; the names of one stage have one value.
    /// </summary>
    public enum GloryArenaStatus
    {
        Close = 0,
        Unlock = 1,
        NoRank = 1,
        PreliminaryEnd = 2,
        EndRegistration = 2,
        _GAS_APPLY = 2,
        PreliminaryOpening = 3,
        InRegistration = 3,
        _GAS_OPEN = 3,
        HalfTime = 4,
        FinalEndRegistration = 4,
        _GAS_PREPARE = 4,
        FinalsOpening = 5,
        FinalInRegistration = 5,
        _GAS_OPEN_FINAL = 5,
        FinalStat = 5,
        RankLimitOpen = 6,
        UnderRanking = 6,
        RankLimitFinal = 7,
        FinalUnderRanking = 7
    }
}
