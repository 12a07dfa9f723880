namespace core
{
    /// <summary>
    /// A card in a team's cheer slots.
    /// </summary>
    public class CheerCard
    {
        public class data
        {
            public int No;
            public long sId;
            public int type;
        }
    }
}
