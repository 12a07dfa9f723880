/// <summary>
/// A player in the ladder arena: who he is, his grade (RefLadderGrade) and ladder score.
/// </summary>
public class LadderArenaInfo : ArenaInfo
{
    public int grade;

    public void SetData(core.LadderPlayer.data _data)
    {
        SetPlayer(_data.cid, _data.serverId, _data.name, _data.icon, _data.borderId, _data.fightPower, _data.teamLevel, _data.vipLevel, _data.guildName);
        score = _data.score;
        grade = _data.grade;
        isSelf = cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id && serverId == PluginSingleton<PlayerInforMgr>.Instance.selectServer;
    }
}
