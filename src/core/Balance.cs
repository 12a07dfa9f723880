using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The balance arena's reward card (item), hot card statistics (rank) and a player as its
    /// opponent, ranking and revenge lists show him (player).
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

        public class player : PlayerRankInfo.data
        {
            public int canGetCoin;
            public int canGetScore;
            public int todayGetCoin;
            public List<int> cardIds = new List<int>();
        }

        public class rank
        {
            public int balanceCardId;
            public int stageTimes;
            public int TotalTimes;
        }
    }
}
