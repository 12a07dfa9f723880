/// <summary>
/// A guild in a guild-war ranking: the plunder rank list and the finals' matched guilds.
/// </summary>
public class GuildWarRankInfo
{
    public long sid;
    public string name = string.Empty;
    public int icon;
    public int serverId;
    public int score;
    public int rank;

    public void SetData(core.GuildWarRank.data _data)
    {
        sid = _data.sid;
        name = _data.name;
        icon = _data.icon;
        serverId = _data.serverId;
        score = _data.score;
        rank = _data.rank;
    }
}
