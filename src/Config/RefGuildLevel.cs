namespace Config
{
    /// <summary>
    /// A guild level: the donations it takes to reach the next and the members it holds.
    /// </summary>
    public class RefGuildLevel : RefTable<int, RefGuildLevel>
    {
        public int Level;
        public int UpgradeValue;
        public int MaxMemberAmount;

        protected override int RowKey
        {
            get { return Level; }
        }

        public static RefGuildLevel GetRef(int level)
        {
            return Find(level);
        }

        /// <summary>
        /// The highest guild level.
        /// </summary>
        public static int MaxLevel
        {
            get
            {
                int max = 0;
                foreach (RefGuildLevel row in Rows)
                {
                    max = System.Math.Max(max, row.Level);
                }
                return max;
            }
        }
    }
}
