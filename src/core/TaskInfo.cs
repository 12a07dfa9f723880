namespace core
{
    /// <summary>
    /// A task or achievement: its type, whether it is reached and whether its reward is fetched.
    /// </summary>
    public class TaskInfo
    {
        public class data
        {
            public int type;
            public bool reached;
            public bool fetched;
        }
    }
}
