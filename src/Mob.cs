/*
 * Mob actor: Create puts it on the mob layer tagged ActorMob; OnDestroy only forwards to the base
 * cleanup.
 */
using System;

public class Mob : Actor
{
    [NonSerialized]
    public string teamSpriteName = "10011";
    public static Mob Create(int _sid, int _dataID) 
    {
        Mob kObj = Create<Mob>(_sid, _dataID);
        kObj.gameObject.layer = Layer.MobLayer;
        kObj.objectType = ObjectType.ActorMob;
        return kObj;
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
    }
} 
