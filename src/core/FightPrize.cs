namespace core
{
    /// <summary>
    /// A prize in a reply's prize list: its PrizeType, id and amount.
    /// </summary>
    public class FightPrize
    {
        public class data
        {
            public int prizeType;
            public int prizeID;
            public int amount;
        }
    }
}
