/// <summary>
/// A monster of a guild dungeon level: where it appears (its RefRefreshMob row), the card it is
/// and the health it has left (0 when killed).
/// </summary>
public class GuildLevelMobInfo
{
    public RefRefreshMob refreshData;
    public RefCard mobData;
    public int curHp;
    public int maxHp;

    public void SetData(core.GuildLevelMob.data _data)
    {
        refreshData = RefRefreshMob.GetRef(_data.refreshId);
        mobData = RefCard.GetCardData(_data.mobId);
        curHp = _data.curHp;
        maxHp = _data.maxHp;
    }
}
