namespace c2a
{
    /// <summary>
    /// Why a server ends a session: R_Kickout (241/81) and S_Kickout (1/81).
    /// </summary>
    public enum KickOutType
    {
        kick_out_account_expired = 1,
        kick_out_banned = 2,
        kick_out_replacement = 3,
        kick_out_interval_time = 4
    }
}
