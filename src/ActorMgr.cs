/*
 * ActorMgr turns combat messages into what the player sees: it builds actor views, moves and
 * animates them, shows damage numbers, effects and pickups, and drives the camera for kill and
 * skill moments. Init registers one handler per message type on the Send bus, plus one on WinMsg,
 * and Clear removes the same set. Every handler reads an object[] payload whose slot order and
 * boxed types are fixed by the sender. It then finds the view by sid in ObjectViewMgr and, when
 * game rules are needed, the matching logic object in ObjectControlMgr. Several handlers start
 * coroutines (fades, speed resets, camera resets) that run after the message, so those coroutines
 * look the sid up again before using it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One shared instance through Singleton; it keeps no fields of its own, so all state lives in the
/// view, control and camera singletons it calls.
/// </summary>
public class ActorMgr : Singleton<ActorMgr>
{
    public ActorMgr() { }

    /// <summary>
    /// Must run before the combat messages are sent, because handlers are attached only here; pair
    /// each Init with one Clear so handlers are not attached twice.
    /// </summary>
    public void Init()
    {
        InitMsg();
    }

    /// <summary>
    /// Tears down in the reverse order of setup: detach the handlers first, so no late message can
    /// act on a view, then drop the focus target.
    /// </summary>
    public void Clear()
    {
        DestoryMsg();
        // Clearing the focus target stops a Player from the ended fight being treated as the
        // current target, and lets the next OnCreatPlayer pick a new one.
        Singleton<FocusActor>.Instance.SetTarget(null);
    }

    /// <summary>
    /// Every pairing registered here has a matching UnregisterMsg in DestoryMsg; a handler added in
    /// one place and not the other keeps firing after Clear.
    /// </summary>
    private void InitMsg()
    {
        Send.RegisterMsg(SendType.CreatModel, OnCreatPlayer);
        Send.RegisterMsg(SendType.CreatViewMob, OnCreatMob);
        Send.RegisterMsg(SendType.OnCreatGate, OnCreatGate);
        Send.RegisterMsg(SendType.OnCreatGuardian, OnCreatGuardian);
        Send.RegisterMsg(SendType.OnDisAppear, OnDisAppear);

        Send.RegisterMsg(SendType.OnMoveTo, OnMoveTo);
        Send.RegisterMsg(SendType.OnStopMove, OnStopMove);

        Send.RegisterMsg(SendType.OtherHurt, OnInjury);
        Send.RegisterMsg(SendType.OnHeal, OnHeal);
        Send.RegisterMsg(SendType.OnShowEnergyEffect, OnShowEnergyEffect);
        Send.RegisterMsg(SendType.OnCastSkill, OnCastSkill);
        Send.RegisterMsg(SendType.OnCastPassiveSkill, OnCastPassiveSkill);
        Send.RegisterMsg(SendType.OnDie, OnDie);
        Send.RegisterMsg(SendType.OnReBirth, OnReBirth);
        Send.RegisterMsg(SendType.OnVictory, OnVictory);
        Send.RegisterMsg(SendType.OnKnockDown, OnKnockDown);
        Send.RegisterMsg(SendType.OnShowKillBoss, OnShowKillBoss);
        Send.RegisterMsg(SendType.OnShowActiveSkill, OnShowActiveSkill);
        Send.RegisterMsg(SendType.OnCharge, OnCharge);

        Send.RegisterMsg (SendType.OnSetRotation, OnSetRotation);
        Send.RegisterMsg (SendType.OnCastToIdle, OnCastToIdle);

        Send.RegisterMsg(SendType.OnPreSkill, OnPreSkill);
        Send.RegisterMsg(SendType.OnShowWinTeam, OnShowWinTeam);
        Send.RegisterMsg(SendType.ChangeBeControlled, OnBeControlled);
        
        Send.RegisterMsg(SendType.ShowFightEnd, OnEndFight);

		Send.RegisterMsg (SendType.ChangeToLeader, OnChangeToLeader);
		Send.RegisterMsg (SendType.CancelLeader, OnCancelLeader);

        Send.RegisterMsg(SendType.OnAnimSpeedChange, OnAnimSpeedChange);
        Send.RegisterMsg(SendType.OnSpeedChange, OnSpeedChange);
        Send.RegisterMsg(SendType.OnAtkSpeedChange, OnAtkSpeedChange);
        Send.RegisterMsg(SendType.OnScaleChange, OnScaleChange);
        Send.RegisterMsg(SendType.ChangeCurHpValue, OnHpChange);
        Send.RegisterMsg(SendType.OnSpeedUp, OnSpeedUp);
        Send.RegisterMsg(SendType.OnSpeedAddUp, OnSpeedAddUp);

        Send.RegisterMsg(SendType.OnCreatBullet, OnCreatBullet);
        Send.RegisterMsg(SendType.OnPlayEffect, OnPlayEffect);
        Send.RegisterMsg(SendType.OnPlayBuffEffect, OnPlayBuffEffect);
        Send.RegisterMsg(SendType.OnStopEffect, OnStopEffect);
        Send.RegisterMsg(SendType.OnChangeColor, OnChangeColor);
        Send.RegisterMsg(SendType.OnReplaceMat, OnReplaceMat);
        Send.RegisterMsg(SendType.OnShowGoldCoin, OnShowGoldCoin);
        Send.RegisterMsg(SendType.OnShowBlood, OnShowBlood);
        Send.RegisterMsg(SendType.OnShowEnergy, OnShowEnergy);
        Send.RegisterMsg(SendType.OnCastStart, OnCastStart);

        Send.RegisterMsg(SendType.OnShowSword, OnShowSword);
        Send.RegisterMsg(SendType.OnBossDungeonStart, OnBossDungeonStart);
        Send.RegisterMsg(SendType.OnBossAppear, OnBossAppear);
        Send.RegisterMsg(SendType.OnDrawSkillRange, OnDrawSkillRange);
        Send.RegisterMsg(SendType.OnShowTeamSkillDesc, OnShowTeamSkillDesc);

        // COMBAT_BEGIN comes from the WinMsg bus, not from Send, so it is added and removed
        // through WinMsg.
        WinMsg.RegisterMsg(WinMsgType.COMBAT_BEGIN, OnBeginCombat);

        Send.RegisterMsg(SendType.OnPlayGuardianSkill, OnPlayGuardianSkill);
	}

    /// <summary>
    /// Each method group builds a new delegate, but C# delegates of the same instance method on the
    /// same target compare equal, so these calls match the delegates added in InitMsg.
    /// </summary>
    private void DestoryMsg()
    {
        Send.UnregisterMsg(SendType.CreatModel, OnCreatPlayer);
        Send.UnregisterMsg(SendType.CreatViewMob, OnCreatMob);
        Send.UnregisterMsg(SendType.OnCreatGate, OnCreatGate);
        Send.UnregisterMsg(SendType.OnCreatGuardian, OnCreatGuardian);
        Send.UnregisterMsg(SendType.OnDisAppear, OnDisAppear);

        Send.UnregisterMsg(SendType.OnMoveTo, OnMoveTo);
        Send.UnregisterMsg(SendType.OnStopMove, OnStopMove);
        Send.UnregisterMsg(SendType.OtherHurt, OnInjury);
        Send.UnregisterMsg(SendType.OnHeal, OnHeal);
        Send.UnregisterMsg(SendType.OnShowEnergyEffect, OnShowEnergyEffect);
        Send.UnregisterMsg(SendType.OnCastSkill, OnCastSkill);
        Send.UnregisterMsg(SendType.OnCastPassiveSkill, OnCastPassiveSkill);
        Send.UnregisterMsg(SendType.OnDie, OnDie);
        Send.UnregisterMsg(SendType.OnReBirth, OnReBirth);
        Send.UnregisterMsg(SendType.OnVictory, OnVictory);
        Send.UnregisterMsg(SendType.OnKnockDown, OnKnockDown);
        Send.UnregisterMsg(SendType.OnShowKillBoss, OnShowKillBoss);
        Send.UnregisterMsg(SendType.OnShowActiveSkill, OnShowActiveSkill);
        Send.UnregisterMsg(SendType.OnCharge, OnCharge);
        
        Send.UnregisterMsg (SendType.OnSetRotation, OnSetRotation);
        Send.UnregisterMsg (SendType.OnCastToIdle, OnCastToIdle);

        Send.UnregisterMsg(SendType.OnPreSkill, OnPreSkill);
        Send.UnregisterMsg(SendType.OnShowWinTeam, OnShowWinTeam);
        Send.UnregisterMsg(SendType.ChangeBeControlled, OnBeControlled);
        
		Send.UnregisterMsg(SendType.ShowFightEnd, OnEndFight);

        Send.UnregisterMsg(SendType.ChangeToLeader, OnChangeToLeader);
        Send.UnregisterMsg(SendType.CancelLeader, OnCancelLeader);

        Send.UnregisterMsg(SendType.OnAnimSpeedChange, OnAnimSpeedChange);
        Send.UnregisterMsg(SendType.OnSpeedChange, OnSpeedChange);
        Send.UnregisterMsg(SendType.OnAtkSpeedChange, OnAtkSpeedChange);
        Send.UnregisterMsg(SendType.OnScaleChange, OnScaleChange);
        Send.UnregisterMsg(SendType.ChangeCurHpValue, OnHpChange);
        Send.UnregisterMsg(SendType.OnSpeedUp, OnSpeedUp);
        Send.UnregisterMsg(SendType.OnSpeedAddUp, OnSpeedAddUp);

        Send.UnregisterMsg(SendType.OnCreatBullet, OnCreatBullet);
        Send.UnregisterMsg(SendType.OnPlayEffect, OnPlayEffect);
        Send.UnregisterMsg(SendType.OnPlayBuffEffect, OnPlayBuffEffect);
        Send.UnregisterMsg(SendType.OnStopEffect, OnStopEffect);
        Send.UnregisterMsg(SendType.OnChangeColor, OnChangeColor);
        Send.UnregisterMsg(SendType.OnReplaceMat, OnReplaceMat);
        Send.UnregisterMsg(SendType.OnShowGoldCoin, OnShowGoldCoin);
        Send.UnregisterMsg(SendType.OnShowBlood, OnShowBlood);
        Send.UnregisterMsg(SendType.OnShowEnergy, OnShowEnergy);
        Send.UnregisterMsg(SendType.OnCastStart, OnCastStart);

        Send.UnregisterMsg(SendType.OnShowSword, OnShowSword);
        Send.UnregisterMsg(SendType.OnBossDungeonStart, OnBossDungeonStart);
        Send.UnregisterMsg(SendType.OnBossAppear, OnBossAppear);
        Send.UnregisterMsg(SendType.OnDrawSkillRange, OnDrawSkillRange);
        Send.UnregisterMsg(SendType.OnShowTeamSkillDesc, OnShowTeamSkillDesc);

        // Must use the WinMsg bus, matching the registration in InitMsg.
        WinMsg.UnregisterMsg(WinMsgType.COMBAT_BEGIN, OnBeginCombat);

        Send.UnregisterMsg(SendType.OnPlayGuardianSkill, OnPlayGuardianSkill);
    }

    /// <summary>
    /// Payload: [0] sid, [1] card id, [2] team slot, where 0 is the leader slot, [3] position, [4]
    /// fight group as a boxed int, [5] Euler angles; a slot of any other type makes the cast throw.
    /// </summary>
    private void OnCreatPlayer(object[] _objs)
    {
        // sid, cardID, pos
        int _sID = (int)_objs[0];
        int _cardID = (int)_objs[1];
        int _playerPos = (int)_objs[2];
        Vector3 _pos = (Vector3)_objs[3];
        FightGroupType _groupType = (FightGroupType)(int)_objs[4];
        Vector3 _eulerAngles = (Vector3)_objs[5];
        
        // A second create message for a sid that already has a view is logged and dropped, so an
        // existing player is never rebuilt.
        Player _player = Singleton<ObjectViewMgr>.Instance.GetObject<Player>(_sID);

        if (null != _player)
        {
            Debug.LogWarning("重复的SID:" + _sID);
            return;
        }
        
        // The group type is set before Init and before the ring and lifebar choices below, which
        // read it.
        _player = Player.Create(_sID, _cardID);
        _player.groupType = _groupType;

		RefCard card = RefCard.GetCardData(_cardID);

		string name = (null == card)? string.Empty : card.GetName();
		int speed = card.MoveSpeed;

        // ModelScale is stored in ten-thousandths: 10000 gives a scale of 1.0 and 12500 gives
        // 1.25.
        _player.Init(_pos, speed, name, card.ModelScale / 10000f);
        _player.gameObject.transform.eulerAngles = _eulerAngles;
        // The first player created when nothing is focused becomes the focus target, which the
        // camera and OnDie in arenas rely on.
        if (Singleton<FocusActor>.Instance.Target == null)
        {
            Singleton<FocusActor>.Instance.SetTarget(_player);
        }

        // add leader ring
        if(_playerPos == 0 && Singleton<DungeonMgr>.Instance.IsShowLeader() && _groupType == FightGroupType.Attack)
        {
            // Leader setup only for slot 0 on the attack side when the dungeon shows leaders;
            // warning range is WatchRange in hundredths times the tuning factor, e.g. 500 with
            // factor 1.2 gives 6.0.
            _player.SetWarningRange(card.WatchRange / 100f * PluginSingleton<GeneralDefine>.Instance.FixWarningFactor);
            _player.actorView.lifeBar.SetSprite("captainicon");

            _player.actorView.lifeBar.SetSprite("captain_life2", "captain_life1");
            // The ground leader ring appears only in Game-type dungeons; the ring object returned
            // is not kept.
            if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Game)
            {
                ActorProjectorMgr.GetLeaderRing(_player.gameObject, _player.actorView.GetRadius());
            }
        }
        else
        {
            // Non-leaders get a lifebar sprite pair by side, then the icon is set to empty, the
            // same way OnCancelLeader removes the captain icon.
            if (_groupType == FightGroupType.Attack)
            {
                _player.actorView.lifeBar.SetSprite("player_lifebar", "normal_liferbar1");
            }
            else
            {
                _player.actorView.lifeBar.SetSprite("mob_lifebar", "normal_liferbar1");
            }
            _player.actorView.lifeBar.SetSprite(string.Empty);
        }
        
        // AtkSpeed uses the same ten-thousandths scale, so 15000 plays attack animations at 1.5
        // speed.
        _player.SetAtkAnimSpeed(card.AtkSpeed / 10000f);

        // After AddObject every other handler can find this player by sid; messages for this sid
        // that arrive earlier are ignored or logged as not found.
        Singleton<ObjectViewMgr>.Instance.AddObject(_player);
        
        // The ring is kept on actorView.groupRing so OnDie can hide it with the call that matches
        // the same group type.
        if (_groupType == FightGroupType.Attack)
        {
            _player.actorView.groupRing = ActorProjectorMgr.GetAttackerRing(_player.gameObject, _player.actorView.GetRadius());
        }
        else
        {
            _player.actorView.groupRing = ActorProjectorMgr.GetDefenderRing(_player.gameObject, _player.actorView.GetRadius());
        }

        // Run dust is created only for models flagged NeedRunDust.
        RefModel model = RefModel.GetModel(card.ModelID);
        if(null != model && model.NeedRunDust)
        {
            _player.actorView.runDust = ActorProjectorMgr.GetRunDust(_player.gameObject);
            // The dust starts hidden and is switched on one second later by ResetRunDust, so it is
            // not shown while the player is still being placed.
            _player.actorView.runDust.SetActive(false);
            _player.StartCoroutine(ResetRunDust(_player.actorView.runDust));
        }

        // The logic object for the same sid must already exist and be a PlayerFightObj, because it
        // is cast without a check; the birth-buff flag is true only for RoleType.Player.
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_sID);
        obj.skillInfoMng.AddBirthBuff(obj.roleType == RoleType.Player);
        ((PlayerFightObj)obj).AddSuitEnergy();
        ((PlayerFightObj)obj).InitBreakSkill();

        // Defending players use MobLayer, so they are treated like mobs by anything that filters
        // on layers.
        if (obj.fightGroupType != FightGroupType.Attack)
        {
            _player.gameObject.layer = Layer.MobLayer;
        }

        // A new combatant changes who is alive, so every logic object rechecks its alive-dependent
        // buffs; null entries in the table are skipped.
        foreach (BaseFightObj member in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
        {
            if (member == null)
            {
                continue;
            }
            member.skillInfoMng.CheckAliveBuff();
        }
    }

    /// <summary>
    /// Runs on the actor that owns the dust, so the delay ends early if that actor is destroyed
    /// first.
    /// </summary>
    IEnumerator ResetRunDust(GameObject runDust)
    {
        // WaitForSeconds counts scaled time, so the delay stretches while the game is slowed, for
        // example during the boss-kill slow motion.
        yield return new WaitForSeconds(1f);
        runDust.SetActive(true);
    }

	/// <summary>
	/// Payload: [0] sid, [1] card id; promotes an existing player to leader and focus with the same
	/// visuals as the leader branch of OnCreatPlayer, without that branch's slot and side checks.
	/// </summary>
	private void OnChangeToLeader(object[] _objs)
	{
		int sid = (int)_objs[0];
		int cardID = (int)_objs[1];

		Player player = Singleton<ObjectViewMgr>.Instance.GetObject<Player>(sid);
		
		if (null == player)
		{
			Debug.LogWarning( "无效的SID:" + sid );
			return;
		}
		
		RefCard card = RefCard.GetCardData( cardID );
		if( card == null )
		{
			return;
		}

        // Focus moves to the new leader before the visuals are applied, so the camera follows the
        // leader even if the dungeon is not a Game type.
        Singleton<FocusActor>.Instance.SetTarget(player);
		
		// Same warning range formula as creation: WatchRange / 100 times FixWarningFactor.
		player.SetWarningRange( card.WatchRange / 100f * PluginSingleton<GeneralDefine>.Instance.FixWarningFactor );
		player.actorView.lifeBar.SetSprite( "captainicon" );
		
		player.actorView.lifeBar.SetSprite( "captain_life2", "captain_life1" );
		
		// The leader ring is added only in Game dungeons and its return value is not kept, so
		// nothing here removes it later.
		if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Game)
		{
			ActorProjectorMgr.GetLeaderRing( player.gameObject, player.actorView.GetRadius() );
		}
	}

	/// <summary>
	/// Payload: [0] sid; only the captain icon is cleared, while the bar sprites and warning range
	/// set when the player became leader stay as they are.
	/// </summary>
	private void OnCancelLeader(object[] _objs)
	{
		int sid = (int)_objs[0];
		
		Player player = Singleton<ObjectViewMgr>.Instance.GetObject<Player>(sid);
		
		if (null == player)
		{
			Debug.LogWarning( "无效的SID:" + sid );
			return;
		}
		
		player.actorView.lifeBar.SetSprite(string.Empty);
	}
	
    /// <summary>
    /// Payload: [0] sid, [1] card id, [2] position, [3] boss flag, [4] Euler angles; mobs always
    /// join the Defend group.
    /// </summary>
    private void OnCreatMob(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int _cardID = (int)_objs[1];
        Vector3 _pos = (Vector3)_objs[2];
        bool _isBoss = (bool)_objs[3];
        Vector3 _eulerAngles = (Vector3)_objs[4];

        // Uses the untyped lookup and a hard cast, so a non-Actor object already stored under this
        // sid makes the cast throw instead of logging a duplicate.
        Actor _mob = (Actor)Singleton<ObjectViewMgr>.Instance.GetObject(_sID);

        if (null != _mob)
        {
            Debug.LogWarning("重复的SID:" + _sID);
            return;
        }

        // An unknown card id is logged and no view is built, so later messages for this sid find
        // nothing.
        RefCard card = RefCard.GetCardData(_cardID);
        if(null == card)
        {
            Debug.LogWarning("无效的cardid：" + _cardID);
            return;
        }

        string name = (null == card) ? string.Empty : card.GetName();
        int speed = card.MoveSpeed;

        // Contest and HpChange dungeons build every mob with the Boss view class, whatever the
        // boss flag says; the flag only decides the boss icon and ring.
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Contest || Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.HpChange)
        {
            _mob = Boss.Create(_sID, _cardID);
        }
        else
        {
            _mob = Mob.Create(_sID, _cardID);
        }
        // Group is set before Init, as in OnCreatPlayer.
        _mob.groupType = FightGroupType.Defend;
        _mob.Init(_pos, speed, name, card.ModelScale / 10000f);
        _mob.gameObject.transform.eulerAngles = _eulerAngles;
        // Boss-flagged mobs get the boss icon and a boss ground ring; others get an empty icon.
        if (_isBoss)
        {
            _mob.actorView.lifeBar.SetSprite("bossicon");
            ActorProjectorMgr.GetBossRing(_mob.gameObject, _mob.actorView.GetRadius());
        }
        else
        {
            _mob.actorView.lifeBar.SetSprite(string.Empty);
        }
        // The lifebar sprite pair is set after the icon choice and is the same for bosses and
        // normal mobs.
        _mob.actorView.lifeBar.SetSprite("mob_lifebar", "normal_liferbar1");
        _mob.SetAtkAnimSpeed(card.AtkSpeed / 10000f);

        Singleton<ObjectViewMgr>.Instance.AddObject(_mob);

        _mob.actorView.groupRing = ActorProjectorMgr.GetDefenderRing(_mob.gameObject, _mob.actorView.GetRadius());

        // Same delayed run dust handling as players: hidden at once, shown after one second.
        RefModel model = RefModel.GetModel(card.ModelID);
        if (null != model && model.NeedRunDust)
        {
            _mob.actorView.runDust = ActorProjectorMgr.GetRunDust(_mob.gameObject);
            _mob.actorView.runDust.SetActive(false);
            _mob.StartCoroutine(ResetRunDust(_mob.actorView.runDust));
        }
        // The birth buff is always added with false here, and, unlike players, mobs get no layer
        // change and no PlayerFightObj setup.
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_sID);
        obj.skillInfoMng.AddBirthBuff(false);

        // A new mob changes the alive set, so every logic object rechecks its alive-dependent
        // buffs.
        foreach (BaseFightObj member in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
        {
            if (member == null)
            {
                continue;
            }
            member.skillInfoMng.CheckAliveBuff();
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] card id, [2] position, [3] fight group as int, [4] Euler angles.
    /// </summary>
    private void OnCreatGate(object[] _objs)
    {
        // sid, cardID, pos
        int _sID = (int)_objs[0];
        int _cardID = (int)_objs[1];
        Vector3 _pos = (Vector3)_objs[2];

		FightGroupType groupType = (FightGroupType)(int)_objs[3];
		Vector3 _eulerAngles = (Vector3)_objs[4];

		TowerGate _gate = Singleton<ObjectViewMgr>.Instance.GetObject<TowerGate>(_sID);

		if (null != _gate)
		{
			Debug.LogWarning("重复的SID:" + _sID);
			return;
		}
		
        // Gates skip the ring, run dust and alive-buff recheck that players and mobs get.
        _gate = TowerGate.Create(_sID, _cardID);
		_gate.groupType = groupType;

		RefCard card = RefCard.GetCardData(_cardID);

		string name = (null == card)? string.Empty : card.GetName();
		int speed = card.MoveSpeed;

        // The scale is fixed at 1, so the card's ModelScale is not used for gates.
        _gate.Init(_pos, speed, name, 1f);
		_gate.gameObject.transform.eulerAngles = _eulerAngles;
		
		// Gates always use the player lifebar sprite pair, whatever their group.
		_gate.actorView.lifeBar.SetSprite( "player_lifebar", "normal_liferbar1" );
		
		Singleton<ObjectViewMgr>.Instance.AddObject(_gate);

        // A logic object for this sid must exist, as its skill manager is used without a null
        // check.
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_sID);
        obj.skillInfoMng.AddBirthBuff(false);
    }

    /// <summary>
    /// Payload: [0] sid, [1] model id, [2] position, [3] Euler angles; guardians are built from a
    /// model id rather than a card.
    /// </summary>
    private void OnCreatGuardian(object[] _objs)
    {
        int sid = (int)_objs[0];
        int modelId = (int)_objs[1];
        Vector3 _pos = (Vector3)_objs[2];
        Vector3 _eulerAngles = (Vector3)_objs[3];

        // Model id 0 means no model, so it is logged as an error and nothing is created.
        if (modelId == 0)
        {
            Debug.LogError("modleId is null");
            return;
        }

        // There is no duplicate-sid check for guardians, and the transform is set directly instead
        // of through Init.
        GuardianObject guardian = GuardianObject.Create(sid, modelId);
        guardian.gameObject.transform.position = _pos;
        guardian.gameObject.transform.eulerAngles = _eulerAngles;

        // Guardians go into their own list, which OnPlayGuardianSkill walks; they are not in the
        // sid table the other handlers use.
        Singleton<ObjectViewMgr>.Instance.AddGuardianObject(guardian);
	}

    /// <summary>
    /// 对象殒命或命运转折，消失于时间记忆中...
    /// </summary>
    /// <param name="_objs"></param>
    private void OnDisAppear(object[] _objs)
    {
        // Payload: [0] sid.
        int _sID = (int)_objs[0];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("找不到对象：" + _sID);
            return;
        }
        //end战斗的时候清所有怪
        //如果是战斗时死人+战斗类型战斗结束后跳转的副本
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.End && _actor.groupType == FightGroupType.Attack)
            return;
        // The fade and removal run as a coroutine on the actor itself, so the view stays in the
        // sid table for about a second after this returns.
        _actor.StartCoroutine(RemoveActor(_sID));

        // The alive-buff recheck runs at once, before the fade finishes and the view is removed.
        foreach (BaseFightObj member in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
        {
            if (member == null)
            {
                continue;
            }
            member.skillInfoMng.CheckAliveBuff();
        }
    }
    
    /// <summary>
    /// 协程删除过程中，不可执行A*寻路等逻辑，该问题导致部分非建议逻辑出现
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    private IEnumerator RemoveActor(int sid)
    {
        // Fades the actor out over about one second of scaled time, then removes it from the sid
        // table and destroys it; it looks the sid up again because the actor may already be gone.
        float nowTime = 0f;
        string shaderColorName = "_echoRGBA";

        Actor ob = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(sid);
        if (null == ob)
        {
            Debug.LogWarning("OnDie not find:" + sid);
            yield break;
        }
        
        // Only the first Renderer found under the animation is faded, and reading .material gives
        // that renderer its own material instance, so other actors are unaffected.
        Material material = ob.actorView.GetAnimation().GetComponentInChildrenFast<Renderer>().material;
        // The shader is swapped to the alpha shader first, because the fade writes the _echoRGBA
        // colour that this shader reads.
        material.shader = ActorProjectorMgr.alphaShader;
        Color nowColor = material.GetColor(shaderColorName);
        // Alpha follows 1 minus the elapsed time: after 0.25 s it is 0.75, and once the elapsed
        // time reaches 1 the loop ends.
        while (nowTime < 1)
		{
            nowTime += Time.deltaTime;
            // Only the alpha channel changes; red, green and blue stay as read before the loop.
            material.SetColor(shaderColorName, new Color(nowColor.r, nowColor.g, nowColor.b, (1f - nowTime) / 1f));
			yield return null;
		}
        // The object leaves the sid table before it is destroyed, so lookups made while
        // destruction is pending already return null.
        Singleton<ObjectViewMgr>.Instance.RemoveObject(sid);
        BaseObject.Destroy(ob);
		yield break;
    }

    /// <summary>
    /// Payload: [0] sid, [1] destination, [2] speed as a float, [3] target sid, [4] whether to show
    /// hurt values.
    /// </summary>
    private void OnMoveTo(object[] _objs)
    {
        int _sID = (int)_objs[0];
        Vector3 _target = (Vector3)_objs[1];
        float _speed = (float)_objs[2];
        int targetSid = (int)_objs[3];
        bool showHurtValue = (bool)_objs[4];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnMoveTo not find:" + _sID);
            return;
        }

        // All path and animation work is left to the actor; this handler only unpacks and checks
        // that the view exists.
        _actor.PlayMoveTo(_target, _speed, targetSid, showHurtValue);
    }

    /// <summary>
    /// Payload: [0] sid; a missing actor is ignored without a log, since stop requests for removed
    /// actors are harmless.
    /// </summary>
    private void OnStopMove(object[] _objs)
    {
        int _sID = (int)_objs[0];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            return;
        }

        _actor.PlayStopMove();
    }

    /// <summary>
    /// Payload: [0] sid, [1] the speed to restore afterwards, [2] skill info, [3] hit callback, [4]
    /// end callback; a non-zero FlySpeed means a dash, zero means a teleport.
    /// </summary>
    private void OnCharge(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int curSpeed = (int)_objs[1];
        SkillActualInfo _skillInfo = (SkillActualInfo)_objs[2];
        System.Action onHitEvent = (System.Action)_objs[3];
        System.Action onEndEvent = (System.Action)_objs[4];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnCharge null sid :" + _sID);
            return;
        }

        // Dash branch: the actor is moved with a temporary speed and put back through
        // forceStopEvent.
        if (_skillInfo.refSkillInfo.FlySpeed != 0)
        {
            // forceStopEvent is stored on the actor and run by other code when the dash ends or is
            // cut off: it fires the hit and end callbacks, restores the saved speed and clears
            // inForceMove.
            _actor.forceStopEvent = delegate ()
            {
                if (onHitEvent != null)
                {
                    onHitEvent.Invoke();
                }
                if (onEndEvent != null)
                {
                    onEndEvent.Invoke();
                }

                _actor.actorView.SetSpeed(curSpeed);

                _actor.inForceMove = false;
            };

            Vector3 _castPos;
            int _targetSid = 0;
            // The aim point is the target's current position when a target exists, otherwise the
            // skill's cast position.
            Vector3 fixPos = _skillInfo.target != null ? _skillInfo.target.position : _skillInfo.castPos;

            // MoveDistance 0 dashes straight to the aim point and passes the target sid to MoveTo;
            // any other value dashes a fixed length toward it.
            if (_skillInfo.refSkillInfo.MoveDistance == 0)
            {
                _castPos = fixPos;
                _targetSid = _skillInfo.target != null ? _skillInfo.target.sid : 0;
            }
            else
            {
                // When the aim point equals the actor position the direction would be a zero
                // vector, so the actor's forward is used instead.
                if (fixPos == _actor.position)
                {
                    _castPos = _actor.transform.forward * _skillInfo.refSkillInfo.MoveDistance / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor + _actor.position;
                }
                else
                {
                    // Dash length is MoveDistance in hundredths times FixCastDisFactor: 300 with
                    // factor 1 goes 3 units toward the aim point.
                    _castPos = (fixPos - _actor.position).normalized * _skillInfo.refSkillInfo.MoveDistance / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor + _actor.position;
                }
                // The end point is moved to the nearest reachable NavMesh point, so a dash toward
                // a wall or off the mesh stops on walkable ground.
                _castPos = SkillUtility.GetNavMeshNearestPos(_actor.position, _castPos);
            }

            // inForceMove is set before the move starts and cleared only by forceStopEvent.
            _actor.inForceMove = true;
            int speed;

            // FlyTime 0 uses a fixed speed, FlySpeed scaled by FixCastDisFactor; otherwise the
            // speed is worked out so the flat distance is covered in the given time.
            if (_skillInfo.refSkillInfo.FlyTime == 0)
            {
                speed = (int)(_skillInfo.refSkillInfo.FlySpeed * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor);
            }
            else
            {
                // Both points are flattened to y = 0, so height differences do not change the dash
                // speed.
                float distance = Vector3.Distance(_actor.position.SetY(0), _castPos.SetY(0));
                // Speed = distance × 100000 / (FlyTime / 2): a 3-unit dash with FlyTime 600 gives
                // 300000 / 300 = 1000.
                speed = (int)(distance * 100000 / (_skillInfo.refSkillInfo.FlyTime/2));
            }

            // The speed is applied before facing and moving, so MoveTo starts at dash speed.
            _actor.actorView.SetSpeed(speed);

            _actor.actorView.FaceTo(_castPos);
            _actor.actorView.MoveTo(_castPos, 0.1f, _targetSid);
        }
        else // 瞬移
        {
            // Teleport branch: the actor lands StandRadius short of the target along its own
            // forward direction; a target is required, because its position is read without a
            // check.
            Vector3 teleportPos = _skillInfo.target.position - _actor.transform.forward * PluginSingleton<GeneralDefine>.Instance.StandRadius;
            // Snaps the landing point to the NavMesh, with the third argument false, unlike the
            // dash branch.
            Vector3 navMeshPos = SkillUtility.GetNavMeshNearestPos(_actor.position, teleportPos, false);
            _actor.actorView.SetNextPosition(navMeshPos);

            // A teleport completes at once, so the hit and end callbacks run right away instead of
            // waiting for forceStopEvent.
            if (onHitEvent != null)
            {
                onHitEvent.Invoke();
            }
            if (onEndEvent != null)
            {
                onEndEvent.Invoke();
            }
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] rotation; works on any view object and ignores unknown sids without
    /// logging.
    /// </summary>
    private void OnSetRotation(object[] _objs)
    {
        int _sID = (int)_objs[0];
        Quaternion _rot = (Quaternion)_objs[1];

        BaseObject _actor = Singleton<ObjectViewMgr>.Instance.GetObject(_sID);

        if (null != _actor)
        {
            _actor.actorView.FaceTo(_rot);
        }
    }

    /// <summary>
    /// Payload: [0] sid; forces the cast animation back to idle and ignores unknown sids.
    /// </summary>
    private void OnCastToIdle(object[] _objs)
    {
        int _sID = (int)_objs[0];

        BaseObject _actor = Singleton<ObjectViewMgr>.Instance.GetObject(_sID);

        if (null != _actor)
        {
            _actor.actorView.CastToIdle();
        }
    }
    
    /// <summary>
    /// Payload: [0] sid, [1] state as int, [2] keyword, [3] ball effect name, [4] alert position as
    /// int, [5] height, [6] start position.
    /// </summary>
    private void OnPreSkill(object[] _objs)
    {
        int _sID = (int)_objs[0];
        StateName _name = (StateName)(int)_objs[1];
        string _sKeyWord = (string)_objs[2];
        string _sBallEffect = (string)_objs[3];
        AlertEffectPos _sPos = (AlertEffectPos)(int)_objs[4];

        float height = (float)_objs[5];
        Vector3 initpos = (Vector3)_objs[6];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        // The view is cast to BossView without a check, so this message is only valid for actors
        // built with a boss view.
        if (null != _actor)
        {
            ((BossView)_actor.actorView).PlayPreAnim(_name, _sKeyWord, _sBallEffect, _sPos, height, initpos);
        }
    }

    /// <summary>
    /// Pulls the camera to KillBossDistance over 2 seconds, keeping its current target and
    /// rotations; the payload is not read.
    /// </summary>
    private void OnShowWinTeam(object[] _objs)
    {
        float cameraDistance = PluginSingleton<GeneralDefine>.Instance.KillBossDistance;
        OrbitFollowCameraCtrl cameraCtrl = OrbitFollowCameraCtrl.inst;
        cameraCtrl.ChangeInRealTime(cameraCtrl.traceTarget, cameraDistance, cameraCtrl.destCameraRotUp, cameraCtrl.destCameraRotSide, 2f, 5);
    }

    /// <summary>
    /// Payload: [0] sid, [1] whether control has started; only the start of control acts, and its
    /// end does nothing here.
    /// </summary>
    private void OnBeControlled(object[] _objs)
    {
        int _sID = (int)_objs[0];
        bool isControl = (bool)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);
        if (_actor == null)
        {
            Debug.LogWarning("OnBeControlled actor null sid:" + _sID);
            return;
        }
        // Being controlled ends movement, then ends bullet time if this actor started it, then
        // breaks any cast bar.
        if (isControl)
        {
            _actor.OnMoveEnd();
            // Bullet time is ended only when castSid is this actor's own sid, so an actor caught
            // in someone else's bullet time is left alone.
            if (_actor.timeScaleBehaviour.inBulletTime && _actor.timeScaleBehaviour.castSid == _sID)
            {
                AnimEventRec rec = _actor.GetComponentInChildren<AnimEventRec>();
                rec.OnBulletTimeEnd();
            }
            // Breaking the cast bar keeps the lifebar in step with the interrupted skill.
            _actor.actorView.lifeBar.BreakCast();
        }
    }

    /// <summary>
    /// 战斗结束时
    /// </summary>
    /// <param name="_objs"></param>
    private void OnEndFight(object[] _objs)
    {
        // Resets the look of every view object: lifebar and head buffs hidden, replaced material
        // undone, colour back to white (1, 1, 1); null entries are skipped.
        foreach (BaseObject baseObject in Singleton<ObjectViewMgr>.Instance.objectViewList.Values)
		{
		    if (baseObject != null)
		    {
		        baseObject.actorView.HideLifeBar();

		        // The pre-cast flash is hidden and bullet time ended only for the object that
		        // started it; the Actor cast assumes such objects are Actors.
		        if (baseObject.timeScaleBehaviour.inBulletTime &&
		            baseObject.timeScaleBehaviour.castSid == baseObject.sid)
		        {
		            ActorProjectorMgr.PreCastFlash.gameObject.SetActive(false);
		            ((Actor)baseObject).OnBulletTimeEnd();
		        }
                baseObject.actorView.HideAllHeadBuff();
                baseObject.ResetReplaceMaterial();
                baseObject.ChangeColor(1, 1, 1);
            }
            
		}
    }

    /// <summary>
    /// Payload: [0] sid, [1] skill id; the attack type comes from the skill table, and
    /// CurAttackName names the animation clip that the play call then uses.
    /// </summary>
    private void OnCastPassiveSkill(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int skillId = (int)_objs[1];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnCastPassiveSkill not find:" + _sID);
            return;
        }
        
        // Types with no case here, and SuitSkill, play no animation.
        AttackType attackType = RefSkillInfo.GetAttackType(skillId);

        switch ( attackType )
        {
            case AttackType.AT_NORMAL:
                _actor.CurAttackName = "Attack_1";
                _actor.PlayAnim(StateName.Attack);
                break;
            case AttackType.AT_ADDNORMAL:
                _actor.CurAttackName = "Attack_2";
                _actor.PlaySpecAtk();
                break;
            case AttackType.AttackThree:
                _actor.CurAttackName = "Attack_3";
                _actor.PlayAttackThree();
                break;
            case AttackType.Crit:
                _actor.CurAttackName = "Critical_1";
                _actor.PlayAnim(StateName.Critical);
                break;
            case AttackType.AT_ACTIVE:
                _actor.CurAttackName = "Skill_1";
                _actor.PlayAnim(StateName.Skill);
                break;
            case AttackType.SuitSkill:
                break;
        }
    }

    /// <summary>
    /// Payload: [0] caster sid, [1] target sid, [2] attack type as int, [3] attack result as int;
    /// the caster is required and the target is optional.
    /// </summary>
    private void OnCastSkill(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int targetSid = (int)_objs[1];

        AttackType attackType = (AttackType)(int)_objs[2];
        AttackResult result = (AttackResult)(int)_objs[3];
        Actor source = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);
        Actor target = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(targetSid);
        if (null == source)
        {
            Debug.LogWarning("OnCastSkill not find:" + _sID);
            return;
        }
        // Stopping movement first keeps the walk animation from overriding the attack animation
        // that follows.
        source.PlayStopMove();

        // The caster turns to face the target only if the target's view still exists.
        if (null != target)
        {
            source.actorView.FaceTo(target.transform);
        }

        switch ( attackType )
        {
            case AttackType.AT_NORMAL:
                // A normal attack that crits plays the Critical animation instead of Attack.
                if (result == AttackResult.CRITICAL)
                {
                    source.CurAttackName = "Critical_1";
                    source.PlayAnim(StateName.Critical);
                }
                else
                {
                    source.CurAttackName = "Attack_1";
                    source.PlayAnim(StateName.Attack);
                }
                break;
            case AttackType.AT_ADDNORMAL:
                source.CurAttackName = "Attack_2";
                source.PlaySpecAtk();
                break;
            // For active skills, when the last attack had the same name, the actor is put back to
            // idle first so the skill animation plays again from its start.
            case AttackType.AT_ACTIVE:
                source.CurAttackName = "Skill_1";
                if (source.LastAttackName == source.CurAttackName)
                {
                    source.actorView.CastToIdle();
                }   
                source.PlayAnim(StateName.Skill);
                break;
            // Team skills use the same reset-to-idle rule as active skills before PlayExtraSkill.
            case AttackType.TeamSkill:
                source.CurAttackName = "ExtraSkill_1";
                if (source.LastAttackName == source.CurAttackName)
                {
                    source.actorView.CastToIdle();
                }
                source.PlayExtraSkill();
                break;
            // Both charge types play only the forward part here; other attack types play nothing.
            case AttackType.ChargeSkill:
                source.CurAttackName = "Skill_2_F";
                source.PlayAnim(StateName.ChargeForward);
                break;
            case AttackType.ChargeAtNormal:
                source.CurAttackName = "Skill_3_F";
                source.PlayAnim(StateName.SpecChargeForward);
                break;
        }   
    }

    /// <summary>
    /// Payload: [0] sid, [1] base speed in the same integer units SetSpeed takes.
    /// </summary>
    private void OnSpeedChange(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int _speed = (int)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnSpeedChange not find:" + _sID);
            return;
        }

        // The current speed-up rate scales the base speed and the result is truncated: 700 × 1.5
        // gives 1050.
        _actor.actorView.SetSpeed((int)(_speed * _actor.SpeedUpRate));
    }

    /// <summary>
    /// Payload: [0] sid, [1] new rate; this replaces SpeedUpRate outright, unlike OnSpeedAddUp,
    /// which adds to it.
    /// </summary>
    private void OnSpeedUp(object[] _objs)
    {
        int _sID = (int)_objs[0];
        float _rate = (float)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnSpeedChange not find:" + _sID);
            return;
        }
        // The rate goes both to the actor field that later speed messages multiply by and to the
        // view.
        _actor.SpeedUpRate = _rate;
        _actor.actorView.SetSpeedUp(_rate);
        // The base speed comes from the logic object's CurSpeed when it exists.
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_sID);
        if (obj == null)
        {
            // Without a logic object, the NavMesh agent speed is turned back into the integer
            // scale ×100: agent speed 7 with rate 1.2 gives 840.
            _actor.actorView.SetSpeed((int)(_actor.actorView.GetNavMeshAgent().speed * 100 * _actor.SpeedUpRate));
            return;
        }
        _actor.actorView.SetSpeed((int)(obj.CurSpeed * _actor.SpeedUpRate));
    }

    /// <summary>
    /// Payload: [0] sid, [1] rate to add for RunAdjustTime seconds; overlapping boosts stack, since
    /// each one adds and later removes only its own part.
    /// </summary>
    private void OnSpeedAddUp(object[] _objs)
    {
        int _sID = (int)_objs[0];
        float _rate = (float)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnSpeedChange not find:" + _sID);
            return;
        }
        // Example: a rate of 1.0 plus 0.3 gives 1.3, then ResetSpeedAddUp adds −0.3 back to return
        // to 1.0.
        _actor.SpeedUpRate += _rate;
        _actor.actorView.SetSpeedUp(_actor.SpeedUpRate);
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_sID);
        // With no logic object the method returns before the reset is scheduled, so the added rate
        // stays on the actor.
        if (obj == null)
            return;
        _actor.actorView.SetSpeed((int)(obj.CurSpeed*_actor.SpeedUpRate));
        // Started through Launch rather than on the actor; the negated rate is passed so the reset
        // undoes just this boost.
        Launch.Coroutine(ResetSpeedAddUp(_sID, -_rate));
    }

    /// <summary>
    /// Undoes one OnSpeedAddUp after the delay, looking the actor up again since it may have been
    /// removed meanwhile.
    /// </summary>
    IEnumerator ResetSpeedAddUp(int sid, float rate)
    {
        // RunAdjustTime is waited in scaled time, so slow motion lengthens the boost.
        yield return new WaitForSeconds(PluginSingleton<GeneralDefine>.Instance.RunAdjustTime);
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(sid);

        if (null == _actor)
        {
            Debug.LogWarning("OnSpeedChange not find:" + sid);
            yield break;
        }
        _actor.SpeedUpRate += rate;
        _actor.actorView.SetSpeedUp(_actor.SpeedUpRate);
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        // Without a logic object, 700 is used as the base speed: rate 1.0 gives 700.
        if (obj == null)
        {
            Debug.LogWarning("ResetSpeedAddUp，找不到对象");
            // The rate has already been reverted above, so only the base speed changes in this
            // fallback.
            _actor.actorView.SetSpeed((int)(700 * _actor.SpeedUpRate));
            yield break;
        }
        _actor.actorView.SetSpeed((int)(obj.CurSpeed * _actor.SpeedUpRate));
    }

    /// <summary>
    /// Payload: [0] sid, [1] multiplier; unlike creation, the value is used directly and not
    /// divided by 10000.
    /// </summary>
    private void OnAtkSpeedChange(object[] _objs)
    {
        int _sID = (int)_objs[0];
        float rate = (float)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnAtkSpeedChange not find:" + _sID);
            return;
        }

        // 1.0 is normal attack animation speed; the caller sends the finished multiplier.
        _actor.SetAtkAnimSpeed(rate);
    }

    /// <summary>
    /// Payload: [0] sid, [1] scale change; the change is added to the current scale, so 1.0 plus
    /// 0.2 gives 1.2 and −0.2 undoes it.
    /// </summary>
    private void OnScaleChange(object[] _objs)
    {
        int _sID = (int)_objs[0];
        float _value = (float)_objs[1];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnScaleChange not find:" + _sID);
            return;
        }

        _actor.SetScale(_actor.scaleValue + _value);
    }

    /// <summary>
    /// Payload: [0] sid, [1] current HP, [2] the second HP value; both are passed unchanged to the
    /// lifebar, and missing actors are ignored.
    /// </summary>
    private void OnHpChange(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int _curHp = (int)_objs[1];
        int _hp = (int)_objs[2];

        Actor baseObj = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);
        if (baseObj == null)
        {
            return;
        }

        baseObj.actorView.RefreshLifeBar(_curHp, _hp);
    }
    
    /// <summary>
    /// Payload: [0] sid, [1] attack result info, [2] whether to play the wound animation; the
    /// floating number and hit effect depend on the result.
    /// </summary>
    private void OnInjury(object[] _objs)
    {
        int _sID = (int)_objs[0];
        AttackResultInfo _resultInfo = (AttackResultInfo)_objs[1];
        bool isHit = (bool)_objs[2];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnInjury not find:" + _sID);
            return;
        }

        // The lifebar is shown on any injury result, even a dodge.
        if (_actor.actorView.lifeBar != null)
        {
            _actor.actorView.lifeBar.ShowLifeBar(true);
        }
            

        // Hit effects are sized from the NavMesh agent: height / 2 raises the effect to mid-body,
        // and radius / 0.5 scales it, so radius 0.5 gives 1 and radius 1 gives 2.
        switch (_resultInfo.result)
        {
            case AttackResult.HIT:
            case AttackResult.Backhit:
                Singleton<GFXPlay>.Instance.Play(_actor.gameObject, "E_Damage_1", "", 2f, _actor.actorView.GetNavMeshAgent().height / 2f, _actor.actorView.GetNavMeshAgent().radius / 0.5f);
                // For plain hits the element result chooses the number style: restraint,
                // refrained, or ordinary damage.
                if (_resultInfo.elementResult == ElementResult.RestraintDamage)
                {
                    HeadUpBloodMgr.RestraintDamage(_resultInfo.resultValue, _actor);
                }
                else if (_resultInfo.elementResult == ElementResult.RefrainedDamage)
                {
                    HeadUpBloodMgr.RefrainedDamage(_resultInfo.resultValue, _actor);
                }
                else
                {
                    HeadUpBloodMgr.Damage(_resultInfo.resultValue, _actor);
                }
                
                break;
            case AttackResult.CRITICAL:
                Singleton<GFXPlay>.Instance.Play(_actor.gameObject, "E_Critical_Damage_1", "", 2f, _actor.actorView.GetNavMeshAgent().height / 2f, _actor.actorView.GetNavMeshAgent().radius / 0.5f);

                HeadUpBloodMgr.CritDamage(_resultInfo.resultValue, _actor);
                break;
            case AttackResult.DODGE:
                HeadUpBloodMgr.DodgeDamage(_actor);
                break;
            case AttackResult.DANGER:
                HeadUpBloodMgr.ImmuneDamage(_actor);
                break;
            case AttackResult.ImmuneBuff:
                HeadUpBloodMgr.ImmuneBuff(_actor);
                break;
            // A parry shows the normal hit effect but a parry number.
            case AttackResult.PARRY:
                Singleton<GFXPlay>.Instance.Play(_actor.gameObject, "E_Damage_1", "", 2f, _actor.actorView.GetNavMeshAgent().height / 2f, _actor.actorView.GetNavMeshAgent().radius / 0.5f);
                HeadUpBloodMgr.ParryDamage(_resultInfo.resultValue, _actor);
                break;
            // Rebound, and result types not listed here, show no number or effect.
            case AttackResult.Rebound:
                break;
        }

        // The wound animation depends only on the flag from the sender, not on the result type.
        if (isHit == true)
        {
            _actor.PlayAnim(StateName.Wound);
        }

        // Only Mob views blink, here for 0.3 seconds.
        Mob mob = _actor as Mob;
        if (mob != null)
        {
            mob.Blink(0.3f);
        }
        // Actors wearing a replaced material shake, as the colour blink does not show through it.
        if (_actor.InReplaceMaterial())
        {
            _actor.Shake();
        }
    }

    /// <summary>
    /// Payload: [0] sid; runs the death presentation, while removal from the scene is left to
    /// OnDisAppear.
    /// </summary>
    private void OnDie(object[] _objs)
    {
        int _sID = (int)_objs[0];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnDie not find:" + _sID);
            return;
        }

        //换人
        if (_actor is Player && ( Singleton<DungeonMgr>.Instance.IsArena()))
        {
            Player player = _actor as Player;
            if (Singleton<FocusActor>.Instance.Target == player)
            {
                // In arenas, if the dead player held focus, focus moves to a player picked at
                // random from the same group's list.
                List<Player> list = Singleton<ObjectViewMgr>.Instance.GetGroupList<Player>(player.groupType);
                if (list.Count > 0)
                {
                    // Random.Range with int bounds excludes the maximum, so a list of 3 gives an
                    // index from 0 to 2.
                    int index = Random.Range(0, list.Count);
                    Singleton<FocusActor>.Instance.SetTarget(list[index]);
                }
            }
            
        }

        Mob mob = _actor as Mob;
        if (mob != null)
        {
            mob.StopBlink();
        }

        // Movement is stopped and CurAttackName cleared before Death plays, so no attack name
        // carries over.
        _actor.Outline(false);
        _actor.PlayStopMove();
        _actor.CurAttackName = string.Empty;
        _actor.PlayAnim(StateName.Death);

        _actor.actorView.HideLifeBar();
        _actor.HideWarningRange();
        // isDead is set after the death animation starts; OnReBirth with show = true clears it.
        _actor.isDead = true;
        _actor.ResetReplaceMaterial();
        _actor.ChangeColor(1, 1, 1);

        // The ring is hidden with the call matching the group, the same choice that created it in
        // OnCreatPlayer and OnCreatMob.
        if (_actor.groupType == FightGroupType.Attack)
        {
            ActorProjectorMgr.HideAttackerRing(_actor.actorView.groupRing);
        }
        else
        {
            ActorProjectorMgr.HideDefenderRing(_actor.actorView.groupRing);
        }

        // Bullet time is ended only when this actor started it.
        if (_actor.timeScaleBehaviour.inBulletTime && _actor.timeScaleBehaviour.castSid == _sID)
        {
            AnimEventRec rec = _actor.GetComponentInChildren<AnimEventRec>();
            rec.OnBulletTimeEnd();
        }

        // A target lock on the dead sid is removed so it does not stay over the corpse.
        if(ActorProjectorMgr.targetSid == _sID)
        {
            ActorProjectorMgr.HideTargetLock();
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] show; true stops the wound and death animations and marks the actor
    /// alive, false plays the death pose again.
    /// </summary>
    private void OnReBirth(object[] _objs)
    {
        int _sID = (int)_objs[0];
        bool show = (bool)_objs[1];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if(null == _actor)
        {
            Debug.LogWarning("OnReBirth not find:" + _sID);
            return;
        }

        // The revive branch does not show the lifebar again or restore the ring hidden in OnDie.
        if (show)
        {
            _actor.actorView.StopAnim(StateName.Wound);
            _actor.actorView.StopAnim(StateName.Death);
            _actor.isDead = false;
        }
        else
        {
            // The false branch leaves isDead as it was.
            _actor.PlayStopMove();
            _actor.CurAttackName = string.Empty;
            _actor.PlayAnim(StateName.Death);
            _actor.ResetReplaceMaterial();
        }
    }

    /// <summary>
    /// Payload: [0] sid; plays the victory animation.
    /// </summary>
    private void OnVictory(object[] _objs)
    {
        int _sID = (int)_objs[0];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnDie not find:" + _sID);
            return;
        }

        _actor.PlayAnim(StateName.Victory);
    }

    /// <summary>
    /// Payload: [0] sid, [1] down; true plays the knock-back hit state, false stops it.
    /// </summary>
    private void OnKnockDown(object[] _objs)
    {
        int _sID = (int)_objs[0];
        bool _down = (bool)_objs[1];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);

        if (null == _actor)
        {
            Debug.LogWarning("OnDie not find:" + _sID);
            return;
        }

        if (_down)
        {
            _actor.PlayAnim(StateName.BeHit_Back);
        }
        else
        {
            _actor.actorView.StopAnim(StateName.BeHit_Back);
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] heal amount, [2] flag; when the flag is set, an effect plays in place
    /// of the heal number.
    /// </summary>
    private void OnHeal(object[] _objs)
    {
        int _sID = (int)_objs[0];
        int _resultValue = (int)_objs[1];
        bool isAjiteo = (bool)_objs[2];

        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);
        if (null == _actor)
        {
            Debug.LogWarning("OnHeal not find:" + _sID);
            return;
        }
        // The effect uses the same height and scale formula as the hit effects in OnInjury.
        if (isAjiteo)
        {
            Singleton<GFXPlay>.Instance.Play(_actor.gameObject, "Aperture", "", 1f, _actor.actorView.GetNavMeshAgent().height / 2f, _actor.actorView.GetNavMeshAgent().radius / 0.5f);
        }
        else
        {
            HeadUpBloodMgr.AddBlood(_resultValue, _actor);
        }
    }

    /// <summary>
    /// Payload: [0] sid; plays an energy effect sized from the NavMesh agent.
    /// </summary>
    private void OnShowEnergyEffect(object[] _objs)
    {
        int _sID = (int)_objs[0];
        Actor _actor = Singleton<ObjectViewMgr>.Instance.GetObject<Actor>(_sID);
        if (null == _actor)
        {
            Debug.LogWarning("OnShowEnergyEffect not find:" + _sID);
            return;
        }
        Singleton<GFXPlay>.Instance.Play(_actor.gameObject, "Aperture_2", "", 1f, _actor.actorView.GetNavMeshAgent().height / 2f, _actor.actorView.GetNavMeshAgent().radius / 0.5f);
    }

    /// <summary>
    /// Payload: [0] effect name, [1] skill info, [2] caster sid, [3] hit callback, [4] destroy
    /// callback; spawns a flying bullet from the caster.
    /// </summary>
    private void OnCreatBullet(object[] _objs)
    {
        string name = (string)_objs[0];
        SkillActualInfo info = (SkillActualInfo)_objs[1];
        int selfSid = (int)_objs[2];
        System.Action callBack = (System.Action)_objs[3];
        System.Action destroyCall = (System.Action)_objs[4];

        BaseObject self = Singleton<ObjectViewMgr>.Instance.GetObject(selfSid);
        BaseFightObj selfBase = Singleton<ObjectControlMgr>.Instance.GetObject(selfSid);
        // The caster's view and its logic object must both exist, since the bullet is initialised
        // with the logic object.
        if (self == null || selfBase == null)
        {
            return;
        }

        // The bullet is a new empty GameObject rather than a pooled one; BulletBasic takes over
        // its flight after Init.
        GameObject bulletGo = new GameObject();
        // It starts at the caster position raised by the bone offset and faces the caster's
        // direction.
        bulletGo.transform.position = self.position.SetY(self.position.y + self.GetBoneOffset());
        bulletGo.transform.rotation = self.transform.rotation;

        // An empty effect name is logged as an error, but the bullet is still created without a
        // visual.
        if (name != string.Empty)
        {
            Singleton<GFXPlay>.Instance.PlayIgnoreClose(bulletGo, name);
        }
        else
        {
            Debug.LogError("飞行子弹 不填特效 你在搞笑！！！！！！！！！！！ skillID:" + info.refSkillInfo.SkillId);
        }
        // The object is named after the effect before Init.
        BulletBasic bullet = bulletGo.AddComponent<BulletBasic>();
        bulletGo.name = name;
        bullet.Init(selfBase, info, name, callBack, destroyCall);
    }

    /// <summary>
    /// Payload: [0] sid, [1] effect name, [2] play type as int, [3] whether the effect follows the
    /// object.
    /// </summary>
    private void OnPlayEffect(object[] _objs)
    {
        int sid = (int)_objs[0];
        string effectName = (string)_objs[1];
        EffectPlayType type = (EffectPlayType)(int)_objs[2];
        bool isAttach = (bool)_objs[3];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj != null)
        {
            switch (type)
            {
                // For this type nothing plays now: a delegate is stored in effectPlayAction,
                // replacing any earlier one, for other code to invoke later.
                case EffectPlayType.AddSkillPoolEvent://特效 骨骼动画的特殊key播放EffecName 资源名和特效名需要和配置中一致    攻击效果触发特效名 释放技能时碰见
                    if(isAttach)
                    {                       
                        // The checks run when the delegate is invoked, not now, so they see the
                        // skill being cast at that moment.
                        obj.effectPlayAction = delegate ()
                        {
                            BaseFightObj fight = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
                            if (fight == null)
                            {
                                return;
                            }
                            // castSkillId 0 means no skill is being cast, so nothing plays.
                            if(fight.skillInfoMng.castSkillId == 0)
                            {
                                return;
                            }
                            RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(fight.skillInfoMng.castSkillId);
                            if(skillInfo == null)
                            {
                                return;
                            }
                            RefSkillEffect skillEffectInfo = RefSkillEffect.GetSkillEffect(skillInfo.EffectId);
                            if (skillEffectInfo == null)
                            {
                                return;
                            }
                            // The effect plays only when its name matches the skill's normal or
                            // crit attack phase, so a stored delegate stays silent for other
                            // skills.
                            if (skillEffectInfo.AttackPhase != effectName && skillEffectInfo.CritAttackPhase != effectName)
                            {
                                return;
                            }
                            // This attached version follows the object.
                            Singleton<GFXPlay>.Instance.Play(obj.gameObject, effectName, "", -1f, 0f, obj.scaleValue);
                        };
                    }
                    else
                    {
                        // Same checks as the attached branch; only the final play call differs.
                        obj.effectPlayAction = delegate ()
                      {
                          BaseFightObj fight = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
                          if (fight == null)
                          {
                              return;
                          }
                          if (fight.skillInfoMng.castSkillId == 0)
                          {
                              return;
                          }
                          RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(fight.skillInfoMng.castSkillId);
                          if (skillInfo == null)
                          {
                              return;
                          }
                          RefSkillEffect skillEffectInfo = RefSkillEffect.GetSkillEffect(skillInfo.EffectId);
                          if (skillEffectInfo == null)
                          {
                              return;
                          }
                          if (skillEffectInfo.AttackPhase != effectName && skillEffectInfo.CritAttackPhase != effectName)
                          {
                              return;
                          }
                          // PlayInPos plays the effect at the object's position instead of
                          // following it.
                          Singleton<GFXPlay>.Instance.PlayInPos(obj.gameObject, effectName, "", -1f, 0f, obj.scaleValue);
                      };
                    }
                    break;
                // CombatView plays immediately; play types not handled in this switch do nothing.
                case EffectPlayType.CombatView:
                    if(isAttach)
                    {
                        Singleton<GFXPlay>.Instance.Play(obj.gameObject, effectName, "", -1f, 0f,obj.scaleValue);
                    }
                    else
                    {
                        Singleton<GFXPlay>.Instance.PlayInPos(obj.gameObject, effectName, "", -1f, 0f, obj.scaleValue);
                    }              
                    break;
            }
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] effect name; stops the effect and removes its head-buff entry.
    /// </summary>
    private void OnStopEffect(object[] _objs)
    {
        int sid = (int)_objs[0];
        string effectName = (string)_objs[1];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj != null)
        {
            Singleton<GFXPlay>.Instance.Stop(obj.gameObject, effectName);

            // The key is the GameObject instance id concatenated with the effect name as a string,
            // e.g. 1234 and "Fx" give "1234Fx".
            obj.actorView.RemoveBuff(obj.gameObject.GetInstanceID() + effectName);
        }
    }
    
    /// <summary>
    /// Payload: [0] sid, [1] effect name, [2] body position as int, [3] buff id.
    /// </summary>
    private void OnPlayBuffEffect(object[] _objs)
    {
        int sid = (int)_objs[0];
        string effectName = (string)_objs[1];
        EffectPos pos = (EffectPos)(int)_objs[2];
        int buffId = (int)_objs[3];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);

        if (obj == null)
        {
            return;
        }

        // Height comes from the view: Head uses the full height, Chest half of it, and Foot or any
        // other value 0.
        float height = 0;
        switch (pos)
        {
            case EffectPos.Head:
                height = obj.actorView.GetHeight();
                break;
            case EffectPos.Chest:
                height = obj.actorView.GetHeight() / 2;
                break;
            case EffectPos.Foot:
                height = 0;
                break;
        }
        // The buff id, as a string, is passed as Play's second argument.
        Singleton<GFXPlay>.Instance.Play(obj.gameObject, effectName, buffId.ToString(), -1f, height, obj.scaleValue);

        // Only head effects are registered as head buffs, keyed by instance id + effect name +
        // buff id, e.g. "1234Fx17".
        if (pos == EffectPos.Head)
        {
            obj.actorView.AddBuff(obj.gameObject.GetInstanceID()+ effectName + buffId.ToString());
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] red, [2] green, [3] blue; (1, 1, 1) is the reset value used by OnDie
    /// and OnEndFight.
    /// </summary>
    private void OnChangeColor(object[] _objs)
    {
        int sid = (int)_objs[0];
        float r = (float)_objs[1];
        float g = (float)_objs[2];
        float b = (float)_objs[3];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj == null)
        {
            Debug.LogWarning("OnChangeColor find baseObject fail：" + sid);
            return;
        }
        obj.ChangeColor(r, g, b);
    }

    /// <summary>
    /// Payload: [0] sid, [1] material; a null material restores the object's own material instead
    /// of replacing it.
    /// </summary>
    private void OnReplaceMat(object[] _objs)
    {
        int sid = (int)_objs[0];
        Material replaceMat = (Material)_objs[1];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);

        if (obj == null)
        {
            Debug.LogWarning("OnChangeColor find baseObject fail：" + sid);
            return;
        }

        if(replaceMat == null)
        {
            obj.ResetReplaceMaterial();           
        }
        else
        {
            obj.ReplaceMaterial(replaceMat);
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] coin count, [2] start position, [3] callback passed to each coin.
    /// </summary>
    private void OnShowGoldCoin(object[] _objs)
    {
        // Nothing is shown once the current dungeon has ended.
        if (Singleton<DungeonMgr>.Instance.CurDungeon != null && Singleton<DungeonMgr>.Instance.CurDungeon.IsEnd())
        {
            return;
        }

        int sid = (int)_objs[0];
        int count = (int)_objs[1];
        Vector3 pos = (Vector3)_objs[2];
        System.Action cb = (System.Action)_objs[3];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj == null)
        {
            Debug.LogWarning("OnShowGoldCoin null");
            return;
        }

        // The source object is only checked for existence; coins start 0.5 above the payload
        // position, not at the object.
        for (int i = 0; i < count; i++)
        {
            GameObject coin = ActorProjectorMgr.GetGoldCoin();
            GoldCoinCtrl ctrl = coin.GetComponent<GoldCoinCtrl>();
            // Coins fly to the combat window's gold icon; if that icon is missing, each coin is
            // taken from the pool but not initialised.
            if (BaseWindowWrapper<CombatWindow>.instance.sptGoldIcon != null)
            {
                ctrl.Init(pos.SetY(pos.y + 0.5f), BaseWindowWrapper<CombatWindow>.instance.sptGoldIcon.gameObject, cb);
            }
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] orb count, [2] start position, [3] callback; orbs fly to the nearest
    /// attacker.
    /// </summary>
    private void OnShowBlood(object[] _objs)
    {
        int sid = (int)_objs[0];
        int count = (int)_objs[1];
        Vector3 pos = (Vector3)_objs[2];
        System.Action cb = (System.Action)_objs[3];
        
        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj == null)
        {
            Debug.LogWarning("OnShowGoldCoin null");
            return;
        }

        // The nearest attacker within MaxRange of the source object is chosen; if none is in
        // range, nothing is spawned.
        BaseFightObj fight = SkillUtility.GetNearestObj(obj.position, Singleton<ObjectControlMgr>.Instance.attackObjList,
                PluginSingleton<GeneralDefine>.Instance.MaxRange);

        if (fight == null)
        {
            return;
        }

        BaseObject target = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(fight.sid);
        if (target == null)
        {
            return;
        }

        // Each orb starts 0.5 above the payload position and flies toward the chosen attacker's
        // GameObject.
        for (int i = 0; i < count; i++)
        {
            GameObject coin = ActorProjectorMgr.GetBlood();
            BloodCtrl ctrl = coin.GetComponent<BloodCtrl>();
            ctrl.Init(pos.SetY(pos.y + 0.5f), target.gameObject, cb);
        }
    }

    /// <summary>
    /// Payload and target choice are the same as OnShowBlood; only the pool differs, and these
    /// objects also use BloodCtrl.
    /// </summary>
    private void OnShowEnergy(object[] _objs)
    {
        int sid = (int)_objs[0];
        int count = (int)_objs[1];
        Vector3 pos = (Vector3)_objs[2];
        System.Action cb = (System.Action)_objs[3];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj == null)
        {
            Debug.LogWarning("OnShowEnergy null");
            return;
        }

        // Nearest attacker within MaxRange; none in range means no energy is shown.
        BaseFightObj fight = SkillUtility.GetNearestObj(obj.position, Singleton<ObjectControlMgr>.Instance.attackObjList,
                PluginSingleton<GeneralDefine>.Instance.MaxRange);

        if (fight == null)
        {
            return;
        }

        BaseObject target = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(fight.sid);
        if (target == null)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject coin = ActorProjectorMgr.GetEnergy();
            BloodCtrl ctrl = coin.GetComponent<BloodCtrl>();
            ctrl.Init(pos.SetY(pos.y + 0.5f), target.gameObject, cb);
        }
    }

    /// <summary>
    /// Payload: [0] sid; shows a cast bar for enemy active skills.
    /// </summary>
    private void OnCastStart(object[] _objs)
    {
        int sid = (int)_objs[0];
        BaseObject baseObj = Singleton<ObjectViewMgr>.Instance.GetObject(sid);
        BaseFightObj fightObj = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        if (baseObj == null || fightObj == null)
        {
            return;
        }
        // The cast bar appears only on non-attack units casting an active skill, and never in
        // arenas.
        if (fightObj.fightGroupType != FightGroupType.Attack && fightObj.IsActiveSkill(fightObj.skillInfoMng.castSkillId) && !Singleton<DungeonMgr>.Instance.IsArena())
        {
            // Cast time and icon come from the animation-event table by card id, not from the
            // skill.
            baseObj.actorView.lifeBar.StartCastBar(RefAnimationEventStats.GetCastTime(baseObj.cardId), RefAnimationEventStats.GetSkillIcon(baseObj.cardId));
            // Tells the window layer, passing the sid and the logic object's RefreshId.
            WinMsg.SendMsg(WinMsgType.OnChangeLeader, sid, fightObj.RefreshId);
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] how many swords to show.
    /// </summary>
    private void OnShowSword(object[] _objs)
    {
        int sid = (int)_objs[0];
        int count = (int)_objs[1];

        BaseObject baseObj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (baseObj == null)
        {
            return;
        }
        // Five sword children are expected, so count must be between 0 and 5.
        int SwordCount = 5;
        // The sword objects are found once, by the path "<actor name>/GameObject_1" to "_5", and
        // kept in swordList for later calls.
        if (baseObj.swordList.Count == 0)
        {
            for (int i = 1; i <= SwordCount; i++)
            {
                GameObject go = baseObj.gameObject.GetChildControl<Transform>(baseObj.GetActorGoName() + "/GameObject_" + i).gameObject;
                baseObj.swordList.Add(go);
            }
        }

        // Example: count 3 turns on swords 0–2, and the next loop turns off 3 and 4.
        for (int i = 0; i < count; i++)
        {
            baseObj.swordList[i].SetActive(true);
        }

        for (int i = count; i < SwordCount; i++)
        {
            baseObj.swordList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] animation speed, passed to the object's time-scale component with
    /// false.
    /// </summary>
    private void OnAnimSpeedChange(object[] _objs)
    {
        int sid = (int)_objs[0];
        float speed = (float)_objs[1];
        BaseObject com = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);

        if (com != null)
        {
            com.timeScaleBehaviour.ChangeSpeed(speed, false);
        }
    }

    /// <summary>
    /// Payload: [0] sid of the killed boss; starts the kill moment with blur, sound, a camera push
    /// toward the boss and slow motion.
    /// </summary>
    private void OnShowKillBoss(object[] _objs)
    {
        int sid = (int)_objs[0];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);

        if (obj == null)
        {
            return;
        }

        // Radial blur is switched on here and faded out by ResetShowBoss.
        DungeonStage.RaidalBlur.IsOpen(true);
        SoundManager.instance.PlaySoundWithName("Boss_defeat");
        OrbitFollowCameraCtrl cameraCtrl = OrbitFollowCameraCtrl.inst;
        cameraCtrl.ChangeInRealTime(obj.transform, PluginSingleton<GeneralDefine>.Instance.KillBossDistance, cameraCtrl.destCameraRotUp, cameraCtrl.destCameraRotSide, PluginSingleton<GeneralDefine>.Instance.ShowKillBossTime, 5);

        // Game speed drops to KillBossTimeScale until ResetShowBoss restores it.
        PauseControl.ChangeGameSpeed(PluginSingleton<GeneralDefine>.Instance.KillBossTimeScale);
        // Started through Launch so it is not stopped when the boss view is destroyed.
        Launch.Coroutine(ResetShowBoss(PluginSingleton<GeneralDefine>.Instance.ShowKillBossTime));
    }

    /// <summary>
    /// Holds the slow motion for _stopTime real seconds, eases back to normal speed, then returns
    /// the camera.
    /// </summary>
    private IEnumerator ResetShowBoss(float _stopTime)
    {
        // Real time is used because game time is slowed; a scaled wait at 0.2 speed would last
        // five times longer.
        float startRealTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startRealTime < _stopTime)
        {
            yield return null;
        }

        // The curve raises speed from the slow scale to 1 over 0.2 s: with scale 0.2, a value of
        // 0.5 gives 0.2 + 0.8 × 0.5 = 0.6; on completion it sets 1.
        GuiCurve.StartCurve("fadeout", "RaidalBlurFadeout", 0.2f, 0f, 1f, (float _value) =>
        {
            float speed = PluginSingleton<GeneralDefine>.Instance.KillBossTimeScale + (1f - PluginSingleton<GeneralDefine>.Instance.KillBossTimeScale) * _value; ;
            PauseControl.ChangeGameSpeed(speed);
        }, () =>
        {
            PauseControl.ChangeGameSpeed(1f);
        }
        );

        // Speed is also set to 1 right after the curve is started.
        PauseControl.ChangeGameSpeed(1f);
        DungeonStage.RaidalBlur.Fadeout();

        // This 0.5 s wait is in scaled time.
        yield return new WaitForSeconds(0.5f);
        // The return move takes KillBossBackTime plus one second.
        float showTime = PluginSingleton<GeneralDefine>.Instance.KillBossBackTime + 1f;
        OrbitFollowCameraCtrl cameraCtrl = OrbitFollowCameraCtrl.inst;
        // Polytene dungeons leave the camera where it is.
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Polytene)
        {
            
        }
        else
        { 
            // Other dungeons must be NormalDungeon, as the cast is unchecked; the camera goes back
            // to its offset object at KillBossDistance.
            Transform targetTransfrom = ((NormalDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).GetCameraOffsetGo().transform;
            cameraCtrl.ChangeInRealTime(targetTransfrom, PluginSingleton<GeneralDefine>.Instance.KillBossDistance, cameraCtrl.destCameraRotUp, cameraCtrl.destCameraRotSide, showTime, 5);
        }
        yield break;
    }

    /// <summary>
    /// Payload: [0] sid, [1] whether to change the camera; frames the caster for an active skill,
    /// schedules the camera reset and plays the skill sound.
    /// </summary>
    private void OnShowActiveSkill(object[] _objs)
    {
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Polytene)
        {
            return;
        }
        int sid = (int)_objs[0];
        bool isChangeCamera = (bool)_objs[1];

        BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (obj == null)
        {
            return;
        }
        // A pending reset from an earlier skill runs first, so the values saved below are the
        // normal camera settings, not a previous skill's.
        if (OrbitFollowCameraCtrl.inst.skillResetHandle != null)
        {
            OrbitFollowCameraCtrl.inst.skillResetHandle.Invoke();
            OrbitFollowCameraCtrl.inst.skillResetHandle = null;
        }

        // The shake parent turns to the caster's yaw plus 90°, e.g. a caster at 30° gives 120°.
        Singleton<DungeonMgr>.Instance.CurDungeon.shakeGoParent.transform.eulerAngles = new Vector3(0, obj.transform.eulerAngles.y + 90f, 0);
        float curCameraDistance = OrbitFollowCameraCtrl.inst.destDistance;
        float curCameraRotUp = OrbitFollowCameraCtrl.inst.destCameraRotUp;
        Transform curTarget = OrbitFollowCameraCtrl.inst.traceTarget;
        // In End dungeons the saved values are replaced, so the reset returns to the medium
        // distance on the focus target.
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.End)
        {
            curCameraDistance = PluginSingleton<GeneralDefine>.Instance.MediumCameraDistance;
            curTarget = Singleton<FocusActor>.Instance.Target.transform;
        }

        // Arenas always follow the caster with skill damping, ignoring the camera flag.
        if (Singleton<DungeonMgr>.Instance.IsArena())
        {
            OrbitFollowCameraCtrl.inst.traceTarget = obj.transform;
            OrbitFollowCameraCtrl.inst.moveDampingDuration = PluginSingleton<GeneralDefine>.Instance.SkillMoveDampingDuration;
        }
        else if (isChangeCamera)
        {
            // Elsewhere the camera flag applies the skill distance, angle and Y offset, and moves
            // the target to the caster only when SkillCameraToCast is set.
            OrbitFollowCameraCtrl.inst.destDistance = PluginSingleton<GeneralDefine>.Instance.SkillDistance;
            OrbitFollowCameraCtrl.inst.destCameraRotUp = PluginSingleton<GeneralDefine>.Instance.SkillRotUp;
            if (PluginSingleton<GeneralDefine>.Instance.SkillCameraToCast)
            {
                OrbitFollowCameraCtrl.inst.traceTarget = obj.transform;
            }
            OrbitFollowCameraCtrl.inst.offset = new Vector3(0, PluginSingleton<GeneralDefine>.Instance.SkillOffsetY, 0);
        }

        // The reset handle keeps the values saved above; it runs from ResetSkillFocus or from the
        // next OnShowActiveSkill, whichever comes first, and is then cleared.
        OrbitFollowCameraCtrl.inst.skillResetHandle = delegate ()
        {
            ResetSkillFoucs(isChangeCamera, curCameraDistance, curCameraRotUp, curTarget);
        };
        // Started through Launch, separately from the sound logic below.
        Launch.Coroutine(ResetSkillFocus(obj));

        BaseFightObj fight = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        
        if (fight == null)
        {
            return;
        }

        // The skill sound plays only for non-defending units whose card and model exist and whose
        // model names a sound.
        if(fight.fightGroupType == FightGroupType.Defend)
        {
            return;
        }

        RefCard card = RefCard.GetCardData(fight.cardId);
        if(card == null)
        {
            return;
        }
        RefModel model = RefModel.GetModel(card.ModelID);

        if (model == null)
        {
            return;
        }

        // An empty SkillSound means the model has no skill sound.
        if(model.SkillSound == string.Empty)
        {
            return;
        }

        SoundManager.instance.PlaySound(model.SkillSound);
    }

    /// <summary>
    /// Waits at least one second, then until the caster's bullet time ends, before running the
    /// stored camera reset.
    /// </summary>
    IEnumerator ResetSkillFocus(BaseObject baseObj)
    {
        // Scaled time, so slow motion lengthens this wait.
        yield return new WaitForSeconds(1f);
        // The object is not checked for destruction while waiting.
        while (baseObj.timeScaleBehaviour.inBulletTime)
        {
            yield return null;
        }
        // The handle may already have been run and cleared by a newer skill, in which case nothing
        // happens here.
        if (OrbitFollowCameraCtrl.inst.skillResetHandle != null)
        {
            OrbitFollowCameraCtrl.inst.skillResetHandle.Invoke();
            OrbitFollowCameraCtrl.inst.skillResetHandle = null;
        }
    }

    /// <summary>
    /// Puts back the camera settings saved by OnShowActiveSkill.
    /// </summary>
    private void ResetSkillFoucs(bool isChangeCamera, float curDistance, float curRotUp, Transform curTarget)
    {
        if(Singleton<DungeonMgr>.Instance.CurDungeon == null)
        {
            return;
        }
        // Arena cameras return to the arena's offset object and default damping, whatever was
        // saved.
        if (Singleton<DungeonMgr>.Instance.IsArena())
        {
            OrbitFollowCameraCtrl.inst.traceTarget = ((ArenaDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).cameraOffsetGo.transform;
            OrbitFollowCameraCtrl.inst.moveDampingDuration = PluginSingleton<GeneralDefine>.Instance.MoveDampingDuration;
        }
        else if (isChangeCamera)
        {
            // Outside arenas, restoring applies only when the skill changed the camera, and the
            // target only when SkillCameraToCast moved it.
            OrbitFollowCameraCtrl.inst.destDistance = curDistance;
            OrbitFollowCameraCtrl.inst.destCameraRotUp = curRotUp;
            if (PluginSingleton<GeneralDefine>.Instance.SkillCameraToCast)
            {
                OrbitFollowCameraCtrl.inst.traceTarget = curTarget;
            }
            OrbitFollowCameraCtrl.inst.offset = Vector3.zero;
        }
    }

    /// <summary>
    /// Payload: [0] boss sid; points a marker from the focus target to the boss.
    /// </summary>
    private void OnBossDungeonStart(object[] _objs)
    {
        int sid = (int)_objs[0];
        BaseObject baseObj = Singleton<ObjectViewMgr>.Instance.GetObject(sid);

        // Both the focus target and the boss view must exist, as neither is null-checked.
        ActorProjectorMgr.SetPointToBoss(Singleton<FocusActor>.Instance.Target.gameObject, baseObj.gameObject);
    }

    /// <summary>
    /// Hides the boss pointer; the payload is not read.
    /// </summary>
    private void OnBossAppear(object[] _objs)
    {
        ActorProjectorMgr.HidePointToBoss();
    }

    /// <summary>
    /// At combat start each attacker sends its team skill description back through Send, and
    /// OnShowTeamSkillDesc shows it.
    /// </summary>
    private void OnBeginCombat(object[] _objs)
    {
        foreach (BaseFightObj fight in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            if (fight != null)
            {
                // Every attacker is expected to be a PlayerFightObj, as the cast is unchecked.
                Send.SendMsg(SendType.OnShowTeamSkillDesc, fight.sid, ((PlayerFightObj)fight).TeamSkillDesc());
            }
        }
    }

    /// <summary>
    /// Plays the skill on every guardian in the guardian list, skipping null entries; the payload
    /// is not read.
    /// </summary>
    private void OnPlayGuardianSkill(object[] _objs)
    {
        for (int i = 0; i < Singleton<ObjectViewMgr>.Instance.guardianViewList.Count; ++i)
        {
            GuardianObject guardian = Singleton<ObjectViewMgr>.Instance.guardianViewList[i];
            if (guardian != null)
            {
                guardian.PlaySkill();
            }
        }
    }

    /// <summary>
    /// Payload: [0] sid, [1] text shown as an attribute on the lifebar.
    /// </summary>
    private void OnShowTeamSkillDesc(object[] _objs)
    {
        int sid = (int)_objs[0];
        string value = (string)_objs[1];
        BaseObject baseObj = Singleton<ObjectViewMgr>.Instance.GetObject(sid);
        if (baseObj == null)
        {
            return;
        }
        baseObj.actorView.lifeBar.ShowAttribute(value);
    }

    /// <summary>
    /// Debug only: draws the skill's hit area as a line loop for half a second when
    /// DebugScene.ShowSkillRange is on.
    /// </summary>
    private void OnDrawSkillRange(object[] _objs)
    {
        if (!DebugScene.ShowSkillRange)
        {
            return;
        }

        int sid = (int)_objs[0];
        RangeType _skillRangeType = (RangeType)(int)_objs[1];
        Vector3 _rangeBeginPos = (Vector3)_objs[2];
        Vector3 _castPos = (Vector3)_objs[3];
        Quaternion _sectorQuaternion = (Quaternion)_objs[4];
        int _rangeRadiusOrWidth = (int)_objs[5];
        int _rangeAngleOrHeight = (int)_objs[6];

        BaseObject baseObj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
        if (baseObj == null)
        {
            return;
        }

        // The LineRenderer is added on first use and kept on the object, so later draws reuse it.
        LineRenderer line = baseObj.gameObject.GetComponent<LineRenderer>();
        if (line == null)
        {
            line = baseObj.gameObject.AddComponent<LineRenderer>();
            line.SetWidth(0.1f, 0.1f);
        }

        List<Vector3> vertexList;
        switch (_skillRangeType)
        {
            case RangeType.Circle:
                // Sizes arrive in hundredths and are scaled by FixCastDisFactor: radius 200 with
                // factor 1 draws a 2-unit circle.
                vertexList = GetCircleDraw(_rangeBeginPos, _rangeRadiusOrWidth / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor);
                break;
            case RangeType.Line:
                // Slot 6 becomes the rectangle's width argument and slot 5 its forward length.
                vertexList = GetLineDraw(_rangeBeginPos, _sectorQuaternion, _rangeAngleOrHeight / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor, _rangeRadiusOrWidth / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor);
                break;
            case RangeType.Sector:
                // The sector angle is in degrees and is not scaled; only the radius is.
                vertexList = GetSectorDraw(_rangeBeginPos, _sectorQuaternion, _rangeRadiusOrWidth / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor, _rangeAngleOrHeight);
                break;
            default:
                vertexList = new List<Vector3>();
                break;
        }

        // An unknown range type gives an empty list, which clears the line.
        line.SetVertexCount(vertexList.Count);
        int index = 0;
        foreach (Vector3 v1 in vertexList)
        {
            // Points are raised 0.5 so the outline is not hidden by the ground.
            line.SetPosition(index, v1.SetY(v1.y + 0.5f));
            index++;
        }
        // Runs on the object, so the hide step is skipped if the object is destroyed first.
        baseObj.StartCoroutine(HideDrawRange(line));
    }

    /// <summary>
    /// Clears the outline after half a second of scaled time.
    /// </summary>
    IEnumerator HideDrawRange(LineRenderer lineRender)
    {
        yield return new WaitForSeconds(0.5f);
        // Unity's bool conversion is false for a destroyed component, so a removed renderer is
        // skipped.
        if ((bool)lineRender)
        {
            lineRender.SetVertexCount(0);
        }
    }

    /// <summary>
    /// Builds a closed octagon in the XZ plane at the start height: eight points every 45° plus the
    /// first point repeated, nine in all.
    /// </summary>
    private List<Vector3> GetCircleDraw(Vector3 _rangeBeginPos, float _radius)
    {
        List<Vector3> result_ = new List<Vector3>();
        // The diagonal offset is r·√2/2: radius 2 gives about 1.414 on both X and Z.
        float deltaRadius = Mathf.Sqrt(2) / 2 * _radius;
        result_.Add(new Vector3(_rangeBeginPos.x + _radius, _rangeBeginPos.y, _rangeBeginPos.z));
        result_.Add(new Vector3(_rangeBeginPos.x + deltaRadius, _rangeBeginPos.y, _rangeBeginPos.z + deltaRadius));
        result_.Add(new Vector3(_rangeBeginPos.x, _rangeBeginPos.y, _rangeBeginPos.z + _radius));
        result_.Add(new Vector3(_rangeBeginPos.x - deltaRadius, _rangeBeginPos.y, _rangeBeginPos.z + deltaRadius));
        result_.Add(new Vector3(_rangeBeginPos.x - _radius, _rangeBeginPos.y, _rangeBeginPos.z));
        result_.Add(new Vector3(_rangeBeginPos.x - deltaRadius, _rangeBeginPos.y, _rangeBeginPos.z - deltaRadius));
        result_.Add(new Vector3(_rangeBeginPos.x, _rangeBeginPos.y, _rangeBeginPos.z - _radius));
        result_.Add(new Vector3(_rangeBeginPos.x + deltaRadius, _rangeBeginPos.y, _rangeBeginPos.z - deltaRadius));
        // Repeating the first point closes the loop, since the LineRenderer draws an open strip.
        result_.Add(new Vector3(_rangeBeginPos.x + _radius, _rangeBeginPos.y, _rangeBeginPos.z));
        return result_;
    }

    /// <summary>
    /// Builds a closed rectangle that starts at _startPos, is centred across it by width and
    /// extends forward by height, all turned by _rotation.
    /// </summary>
    private List<Vector3> GetLineDraw(Vector3 _startPos, Quaternion _rotation, float _width, float _height)
    {
        float halfWidth = (_width / 2);

        // The near edge is split evenly: width 2 puts the corners 1 unit left and right.
        Vector3 leftFrontPos = _startPos + _rotation * Vector3.left * halfWidth;
        Vector3 rightFrontPos = _startPos + _rotation * Vector3.right * halfWidth;

        // The far corners are the near corners moved forward by the full height.
        Vector3 leftEndPos = leftFrontPos + _rotation * Vector3.forward * _height;
        Vector3 rightEndPos = rightFrontPos + _rotation * Vector3.forward * _height;

        List<Vector3> result_ = new List<Vector3>();
        // Order left-near, left-far, right-far, right-near, left-near traces the outline and
        // closes it.
        result_.Add(leftFrontPos);
        result_.Add(leftEndPos);
        result_.Add(rightEndPos);
        result_.Add(rightFrontPos);
        result_.Add(leftFrontPos);
        return result_;
    }

    /// <summary>
    /// Builds a closed fan: the start point, two points on each edge side of the arc, and the front
    /// point, turned by _rotation.
    /// </summary>
    private List<Vector3> GetSectorDraw(Vector3 _startPos, Quaternion _rotation, float _radius, float _angle)
    {
        // Degrees become radians for half the angle: 90° gives 45° = π/4.
        float halfAngle = (_angle / 2) * Mathf.PI / 180f;

        float halfLine_x = _radius * Mathf.Sin(halfAngle);
        float halfLine_z = _radius * Mathf.Cos(halfAngle);

        // The extra points at a quarter of the angle make the arc look rounded, e.g. 22.5° for a
        // 90° sector.
        float quarteredAngle = halfAngle / 2;

        float quarteredLine_x = _radius * Mathf.Sin(quarteredAngle);
        float quarteredLine_z = _radius * Mathf.Cos(quarteredAngle);

        // Each arc point is radius·sin to the side plus radius·cos forward: radius 2 at 45° gives
        // about 1.414 on both.
        Vector3 leftInnerPos = _startPos + _rotation * Vector3.left * halfLine_x + _rotation * Vector3.forward * halfLine_z;
        Vector3 leftOuterPos = _startPos + _rotation * Vector3.left * quarteredLine_x + _rotation * Vector3.forward * quarteredLine_z;

        Vector3 rightInnerPos = _startPos + _rotation * Vector3.right * halfLine_x + _rotation * Vector3.forward * halfLine_z;
        Vector3 rightOuterPos = _startPos + _rotation * Vector3.right * quarteredLine_x + _rotation * Vector3.forward * quarteredLine_z;

        Vector3 frontPos = _startPos + _rotation * Vector3.forward * _radius;

        List<Vector3> result_ = new List<Vector3>();
        // Starting and ending at _startPos draws both straight edges of the fan.
        result_.Add(_startPos);
        result_.Add(leftInnerPos);
        result_.Add(leftOuterPos);
        result_.Add(frontPos);
        result_.Add(rightOuterPos);
        result_.Add(rightInnerPos);
        result_.Add(_startPos);

        return result_;
    }
}
