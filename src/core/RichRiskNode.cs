namespace core
{
    /// <summary>
    /// A node of the barrier arena's map: its id and the player standing on it.
    /// </summary>
    public class RichRiskNode
    {
        public class data
        {
            public int id;
            public PlayerRankInfo.data avatar;
        }
    }
}
