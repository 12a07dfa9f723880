namespace core
{
    /// <summary>
    /// A card offered for hire: the card, its owner, the price, the owner's share and the cooldown.
    /// </summary>
    public class MercenaryCardInfo
    {
        public class data
        {
            public Card.data card;
            public long cid;
            public string friendName = string.Empty;
            public int price;
            public int givePer;
            public int cd;
        }
    }
}
