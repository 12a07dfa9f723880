namespace c2g
{
    /// <summary>
    /// Reply 13/32: whether the limited bag is on sale.
    /// </summary>
    public class S_LimitBagNotice
    {
        public class data
        {
            public bool onSale;
        }
    }
}
