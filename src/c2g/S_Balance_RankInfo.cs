namespace c2g
{
    /// <summary>
    /// Reply 33/8, the answer to make_C2108_Balance_RankInfo (the rank lists are left out: their caller reads core.Balance.item, the reward card, as a player).
    /// </summary>
    public class S_Balance_RankInfo
    {
        public class data
        {
        }
    }
}
