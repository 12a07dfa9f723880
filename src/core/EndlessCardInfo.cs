namespace core
{
    /// <summary>
    /// A card's state carried between tower fights: its health (-1: full) and rage.
    /// </summary>
    public class EndlessCardInfo
    {
        public class data
        {
            public long sId;
            public int cardHP;
            public int cardRage;
        }
    }
}
