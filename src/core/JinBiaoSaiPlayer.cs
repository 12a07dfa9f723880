namespace core
{
    /// <summary>
    /// The player in the championship: applied, reward taken, auto fight, fighting, and his room
    /// and group (0 before he enters a room).
    /// </summary>
    public class JinBiaoSaiPlayer
    {
        public class data
        {
            public bool applyStatus;
            public bool rewardStatus;
            public bool autoFight;
            public bool isFighting;
            public int roomNo;
            public int groupNo;
        }
    }
}
