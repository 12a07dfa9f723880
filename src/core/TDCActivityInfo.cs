namespace core
{
    /// <summary>
    /// The time-limited draw activity (12/26): its title and time (seconds), the featured card, the
    /// score a draw gives, the ranking's length and the score that earns a reward outside it.
    /// </summary>
    public class TDCActivityInfo
    {
        public class data
        {
            public string title = string.Empty;
            public int beginTime;
            public int endTime;
            public int showCardId;
            public int scoreBasic;
            public int rankLimit;
            public int scoreLimit;
        }
    }
}
