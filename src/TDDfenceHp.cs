/// <summary>
/// A tower-defence defender card's health carried into the fight (curHp 0 is a dead card).
/// </summary>
public class TDDfenceHp
{
    public long sid;
    public int curHp;
    public int maxHp;
    public int curEnergy;

    public void SetData(core.TDMineInfo.tdCardInfo _info)
    {
        sid = _info.sid;
        curHp = _info.curHp;
        maxHp = _info.maxHp;
        curEnergy = _info.curEnergy;
    }
}
