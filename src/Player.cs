/*
 * Player actor: Create puts it on the team member layer as ActorPlayer and names it from its sid
 * (sid 12 gives "Player_12"); it renders through PlayerView.
 */
using System;

public class Player : Actor
{
    [NonSerialized]
    public string teamSpriteName = "10010";

    void OnDestroy()
    {
        base.OnDestroy();
    }

    public static Player Create(int _sid, int _dataID) 
    {
        Player kObj = Create<Player>(_sid, _dataID);
        kObj.gameObject.layer = Layer.TeamMember;
        kObj.objectType = ObjectType.ActorPlayer;
		kObj.gameObject.name = "Player_" + _sid;

        return kObj;
    }    

    //设置渲染类
    public override void InitActorView()
    {
        actorView = new PlayerView(gameObject, this);
    }
} 
