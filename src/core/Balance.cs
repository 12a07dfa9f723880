namespace core
{
    /// <summary>
    /// The balance arena's reward card (item) and hot card statistics (rank).
    /// </summary>
    public class Balance
    {
        public class item
        {
            public int index;
            public int sequence;
            public int uniformId;
            public int count;
            public int times;
        }

        public class rank
        {
            public int balanceCardId;
            public int stageTimes;
            public int TotalTimes;
        }
    }
}
