/// <summary>
/// A player waiting in the guild-war fight queue (KR): scid is serverId * 1000000000 + player id.
/// </summary>
public class GuildWarFightQueueItem
{
    public class data
    {
        public long scid;
        public string playerName;
        public int fightPower;
        public string guildName;
        public int headID;
        public int lvl;
        public int boardID;
    }
}
