namespace core
{
    /// <summary>
    /// An item and its count in a reward list.
    /// </summary>
    public class UniformItem
    {
        public class data
        {
            public int itemID;
            public int count;
        }
    }
}
