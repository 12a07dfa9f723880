/// <summary>
/// Boss actor: Create puts it on the mob layer tagged ActorBoss, it renders through BossView, and
/// AnimEndHandle plays the view's loop effect.
/// </summary>
public class Boss:Actor
{
    public static Boss Create(int _sid, int _dataID) 
    {
        Boss kObj = Create<Boss>(_sid, _dataID);
        kObj.gameObject.layer = Layer.MobLayer;
        kObj.objectType = ObjectType.ActorBoss;
        return kObj;
    }

    public override void InitActorView()
    {
        actorView = new BossView(gameObject, this);
    }

    protected override void AnimEndHandle()
    {
        ((BossView)actorView).PlayLoopEffect();
    }
} 
