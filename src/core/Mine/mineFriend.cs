namespace core.Mine
{
    /// <summary>
    /// A friend in the mine's friend list: who he is and whether his cave can be helped.
    /// </summary>
    public class mineFriend
    {
        public long cid;
        public int serverId;
        public string name;
        public int icon;
        public int borderId;
        public int fightPower;
        public int teamLevel;
        public int vipLevel;
        public string guildName;
        public int caveState;
        public int helpCaveId;
    }
}
