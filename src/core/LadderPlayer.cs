namespace core
{
    /// <summary>
    /// A player in the ladder arena: who he is, his score and grade.
    /// </summary>
    public class LadderPlayer
    {
        public class data
        {
            public long cid;
            public int serverId;
            public string name = string.Empty;
            public int icon;
            public int borderId;
            public int fightPower;
            public int teamLevel;
            public int vipLevel;
            public string guildName = string.Empty;
            public long score;
            public int grade;
        }
    }
}
