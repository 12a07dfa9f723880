namespace core.ProtoEnum
{
    /// <summary>
    /// How a fight ended for the attacker, the player. ATTACKSUCCESS, WIN, Win and Left (the attacker's side)
    /// are the same result; DEFENDSUCCESS, LOSE and Right the other.
    /// </summary>
    public enum FightResult
    {
        ATTACKSUCCESS = 1,
        WIN = 1,
        Win = 1,
        Left = 1,
        DEFENDSUCCESS = 2,
        LOSE = 2,
        Right = 2
    }
}
