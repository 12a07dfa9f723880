namespace core
{
    /// <summary>
    /// A grid of a prize wheel: its number and its prize.
    /// </summary>
    public class DrawGrid
    {
        public class data
        {
            public int grid;
            public FightPrize.data prize;
        }
    }
}
