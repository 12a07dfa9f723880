namespace c2g
{
    /// <summary>
    /// Reply 33/18, the answer to make_C2112_Balance_RevengeInfo (the revenge list is left out: its caller reads core.Balance.item, the reward card, as a player).
    /// </summary>
    public class S_Balance_RevengeInfo
    {
        public class data
        {
        }
    }
}
