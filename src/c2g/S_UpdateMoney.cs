namespace c2g
{
    /// <summary>
    /// Reply 2/3: the money changed.
    /// </summary>
    public class S_UpdateMoney
    {
        public class data
        {
            public int money;
            public int crystal;
            public int platinum;
        }
    }
}
