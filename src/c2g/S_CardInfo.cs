namespace c2g
{
    /// <summary>
    /// Reply 3/2: a card changed.
    /// </summary>
    public class S_CardInfo
    {
        public class data
        {
            public core.Card.data card;
        }
    }
}
