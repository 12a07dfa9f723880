namespace core
{
    /// <summary>
    /// A player in the ladder arena: who he is, his score and grade.
    /// </summary>
    public class LadderPlayer
    {
        public class data : PlayerRankInfo.data
        {
            public int grade;
        }
    }
}
