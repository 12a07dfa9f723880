namespace c2g
{
    /// <summary>
    /// Reply 2/120: a login prize was picked up.
    /// </summary>
    public class S_PickUpLoginPrize
    {
        public class data
        {
            public int prizeId;
        }
    }
}
