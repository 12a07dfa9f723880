namespace core
{
    /// <summary>
    /// One row of a boss fight's damage ranking.
    /// </summary>
    public class BossLevelDamageInfo
    {
        public class data
        {
            public string playername;
            public long damage;
        }
    }
}
