namespace core
{
    /// <summary>
    /// A card drawn: the card, whether it comes as chips and how many.
    /// </summary>
    public class DrawCardItem
    {
        public class data
        {
            public Card.data card;
            public bool isChip;
            public int count;
        }
    }
}
