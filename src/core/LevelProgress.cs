namespace core
{
    /// <summary>
    /// A level's progress: the stars won, the attempts today and the resets bought.
    /// </summary>
    public class LevelProgress
    {
        public class data
        {
            public int levelId;
            public int star;
            public int attempts;
            public int resetCount;
        }
    }
}
