using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boss level: the player's team against one boss that starts at curBossHp (its full HP when
/// 0). Killing the boss wins; losing every card loses. The fight waits for BossDungeonStart (the
/// boss intro's end: in a boss level, the fight banner's close).
/// </summary>
public class BossDungeon : NormalDungeon
{
    protected float curBossHp;
    protected int myRank;
    protected BaseFightObj bossObj;

    public BossDungeon(float _curBossHp, int _myRank)
    {
        dungeonType = DungeonType.Boss;
        curBossHp = _curBossHp;
        myRank = _myRank;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        started = false;
        if (dungeonType == DungeonType.Boss)
        {
            // The boss is met (its life bar and banner, then the fight banner), and the fight
            // starts as the fight banner closes.
            EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, BossDungeonStart, true);
            Send.SendMsg(SendType.Cncounter_BossBattle, bossObj.sid);
        }
    }

    protected override IEnumerator CreatPlayer()
    {
        yield return CoDelegator.Coroutine(base.CreatPlayer());
        foreach (BaseFightObj obj in new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values))
        {
            AddDoubleDamage(obj);
        }
    }

    protected override IEnumerator CreatMob()
    {
        GetBossId();
        CreatBoss();
        totalMobNum = 1;
        yield return null;
    }

    protected virtual void GetBossId()
    {
        RefBossLevel refBoss = RefBossLevel.GetRefBossLevel(dungeonId);
        bossId = refBoss != null ? refBoss.BossID : 0;
        Singleton<CombatMgr>.Instance.bossRefID = bossId;
    }

    protected virtual void CreatBoss()
    {
        BossFightObj boss = new BossFightObj();
        boss.Init(Singleton<SidCreatMgr>.Instance.GetSid(), bossId);
        Vector3 pos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(birthPos);
        Vector3 euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);
        Singleton<ObjectControlMgr>.Instance.AddObj(boss, FightGroupType.Defend);
        Send.SendMsg(SendType.CreatViewMob, new object[] { boss.sid, boss.cardId, pos, true, euler });
        if (curBossHp > 0)
        {
            boss.CurHP = curBossHp;
        }
        bossObj = boss;
    }

    /// <summary>
    /// A card's bonus against this boss: none in a plain boss level.
    /// </summary>
    protected virtual void AddDoubleDamage(BaseFightObj obj)
    {
    }

    /// <summary>
    /// The boss intro has ended: the clock and the fight start.
    /// </summary>
    public virtual void BossDungeonStart()
    {
        started = true;
        startLimitTime = true;
        Send.SendMsg(SendType.OnBossDungeonStart, bossObj.sid);
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        if (obj == bossObj && !ended)
        {
            VictoryHandle();
        }
    }
}
