namespace c2g
{
    /// <summary>
    /// How a balance arena fight in the record ended (a fight review summary's result).
    /// </summary>
    public enum BalanceArenaResult
    {
        BalanceArena_Win = 1
    }
}
