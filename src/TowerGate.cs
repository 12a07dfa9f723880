/// <summary>
/// Tower gate actor: Create puts it on the team member layer, tags it ActorPlayer and names it
/// Player_ plus its sid; it renders through GateView.
/// </summary>
public class TowerGate : Actor
{
    /// <summary>
    /// 创建
    /// </summary>
    public static TowerGate Create(int _sid, int _dataID)
    {
        TowerGate gateObj = Create<TowerGate>(_sid, _dataID);
        gateObj.gameObject.layer = Layer.TeamMember;
        gateObj.objectType = ObjectType.ActorPlayer;
        gateObj.gameObject.name = "Player_" + _sid;
        return gateObj;
    }


    //设置渲染类
    public override void InitActorView()
    {
        actorView = new GateView(gameObject, this);
    }
} 
