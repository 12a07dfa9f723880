namespace core
{
    /// <summary>
    /// A gem: its sid, config id, level and the card it is set in (0: none).
    /// </summary>
    public class Gem
    {
        public class data
        {
            public long gemSid;
            public int gemId;
            public int level;
            public long cardSid;
        }
    }
}
