namespace core
{
    /// <summary>
    /// A hallow node and its level.
    /// </summary>
    public class HallowNode
    {
        public class data
        {
            public int nodeId;
            public int level;
        }
    }
}
