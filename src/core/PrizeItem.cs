namespace core
{
    /// <summary>
    /// A prize and its number in a guild war reward list.
    /// </summary>
    public class PrizeItem
    {
        public class data
        {
            public int uniformId;
            public int number;
        }
    }
}
