namespace core
{
    /// <summary>
    /// A piece of equipment: its sid, config id, level, quality and the card wearing it (0: none).
    /// </summary>
    public class Equip
    {
        public class data
        {
            public long sId;
            public int equipId;
            public int level;
            public int quality;
            public long cardSid;
        }
    }
}
