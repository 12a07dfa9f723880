namespace core
{
    /// <summary>
    /// The damage one card did in a fight; camp 0 is the attacker.
    /// </summary>
    public class FightReviewItem
    {
        public class data
        {
            public int camp;
            public int cardId;
            public int quality;
            public int star;
            public int level;
            public float damage;
        }
    }
}
