namespace c2g
{
    /// <summary>
    /// Reply 32/29: the price of opening a secret slot changed (0 is free).
    /// </summary>
    public class S_MineCave_SecretOpenPrizeUpdate
    {
        public class data
        {
            public int price;
        }
    }
}
