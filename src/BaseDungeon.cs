/*
 * Runs one dungeon's fight loop. Init must come first: it assigns the dungeon sid, the static and
 * birth positions, and a single FightCheck record. Start loads the scene, resets counters and
 * registers StartBattle and SkillCommand handlers, which OnEnd unregisters. While started and not
 * ended, Process ticks every live object each frame and runs buff and AI work every Interval
 * seconds. Victory, failure and timeout all go through EndHandle, which fills checks[0] with card
 * and monster stats, clears buffs and objects, and stops the camera and music. Failure also fades
 * in a full-screen mask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using core;

public class BaseDungeon {
	private const float DELAY_TIME = 2f; //胜利与失败的表现延迟
	private const string FAIL_SPRITE_ID = "10006";

	/// <summary>
	/// AddCreatProgress uses MIN_CHECK_TIME as the width of the loading-bar range that spawning
	/// covers.
	/// </summary>
	public const float MIN_CHECK_TIME = 30f;
	public const float MAX_CHECK_TIME = 60f;
	/// <summary>
	/// Minimum seconds between two ProcessInterval runs.
	/// </summary>
	public static float Interval = .5f;

	public int sid;
	public int dungeonId;
	public string staticPos;
	public string birthPos;
	public int deadCount;
	protected bool started;
	protected bool ended;
	protected float delayTime;
	public float battleTime;
	public int limitTime;

	public bool startLimitTime;
	public DungeonType dungeonType;
	public BattleType battleType;
	private float lastProcessTime;
	private UISprite failBg;

	public GameObject shakeGoParent;
	public GameObject shakeGo;

	protected int curCreatNum;
	protected int totalCreatNum;
	protected int extraNum;
	public bool creatComplete;

	public int checkBossId;
	public int checkBossHp;
	public BaseFightObj playerFightObj; //主角obj
	public Dictionary<int, BaseFightObj> extraObjList = new Dictionary<int, BaseFightObj>();
	public List<int> mobExtraSkillList = new List<int>();

	//检测检测器 最终掉落的时候 检测相应数据
	public List<FightCheck.data> checks = new List<FightCheck.data>();

	public BaseDungeon() {}
    public virtual void Init(int _levelId, string _staticPos, string _birthPos) {
		sid = Singleton<SidCreatMgr>.Instance.GetDungeonSid();
		dungeonId = _levelId;
		//以最近的引用为主
		staticPos = _staticPos;
		birthPos = _birthPos;
		checks.Clear();
		checks.Add(new FightCheck.data());
	}

	public virtual IEnumerator Start() {
		curCreatNum = 0;
		totalCreatNum = 0;
		deadCount = 0;
		// The wait before a result is shown, used by DelayHandle. Subclasses may change it after
		// Start.
		delayTime = DELAY_TIME;
		OrbitFollowCameraCtrl.inst.start = true;
		PluginSingleton<LocalAssetMgr>.Instance.Load_DungeonStatic(staticPos);
		Singleton<StageMgr>.Instance.SetProgress(55);
		// The yield gives the static scene one frame before combat state is set and handlers are
		// registered.
		yield return null;
		Singleton<CombatMgr>.Instance.dungeonType = dungeonType;
		Singleton<CombatMgr>.Instance.curGold = 0;
		InitShakeGo();
		Send.RegisterMsg(SendType.StartBattle, OnStartBattle);
		Req.RegisterMsg(ReqType.SkillCommand, OnSkillCommand);
	}

	/// <summary>
	/// A skill button (CombatWindow.CastSkill: sid, skill id): the card casts the skill; when it
	/// cannot, the buttons' wait for the cast ends (CancelSkilView).
	/// </summary>
	private void OnSkillCommand(object[] _objs) {
		BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject((int)_objs[0]);
		// A missing object, a missing AI, or a CastSkill that returns false all cancel the skill
		// view.
		if (obj == null || obj.ai == null || !obj.ai.CastSkill((int)_objs[1]))
			Send.SendMsg(SendType.CancelSkilView);
	}

	protected bool Predicate(CardInfo _card) {
		return _card == null;
	}

	private void InitShakeGo() {
		shakeGoParent = new GameObject();
		shakeGoParent.name = "shakeGo";
		shakeGo = new GameObject();
		shakeGo.name = "shakeGo";
		shakeGo.transform.parent = shakeGoParent.transform;
	}

	public void InitExtraSkill(RefLevel refLevel) {
		extraObjList.Clear();
		mobExtraSkillList = refLevel.MobSkillList;
	}

	public void Pause() {
		started = false;
	}

	public void ReStart() {
		started = true;
	}

	/// <summary>
	/// Pause and ReStart only flip started, which gates this whole method. Ended stays final once
	/// EndHandle or OnEnd sets it.
	/// </summary>
	public virtual void Process() {
		if (!started || ended) {
			return;
		}
		UpdateBattleTime();
		ProcessEveryTime();

		// Per-frame work has already run above. Throttled work runs at most once per Interval.
		// With Interval 0.5 and frames at 0.3s, 0.6s and 0.9s after the last run, only 0.6s
		// triggers it.
		if (Time.time - lastProcessTime < Interval) {
			return;
		}
		lastProcessTime = Time.time;
		//处理0.5秒的逻辑 比如BUFF 攻击相关，处理AI等等
		ProcessInterval();
	}

	/// <summary>
	/// The timer runs only after OnStartBattle has set startLimitTime. The remaining time is sent
	/// once per whole second. With limitTime 90, crossing from 2.98s to 3.01s sends 87. When the
	/// remaining time reaches 0 or less, the timeout is handled.
	/// </summary>
	protected virtual void UpdateBattleTime() {
		if (!startLimitTime) {
			return;
		}
		int lastTime = (int)battleTime;
		battleTime += Time.deltaTime;
		int currentTime = (int)battleTime;
		//发战斗时间给表现
		if (limitTime > 0 && lastTime != currentTime) {
			int restTime = limitTime - currentTime;
			Send.SendMsg(SendType.OnChangeBattleTime, restTime);
			if (restTime <= 0) {
				LimitTimeEndHandle();
			}
		}
	}

	/// <summary>
	/// A timeout counts as a loss by default. FailHandle goes through EndHandle, which sets ended,
	/// so Process stops calling this.
	/// </summary>
	protected virtual void LimitTimeEndHandle() {
		FailHandle();
	}
	
	private void ProcessEveryTime() {
		List<BaseFightObj> processList = Singleton<ObjectControlMgr>.Instance.GetAllCloneList();
		foreach (var fightObj in processList) {
			fightObj.ProcessEveryTime();
		}
	}
	private void ProcessInterval() {
		List<BaseFightObj> processList = Singleton<ObjectControlMgr>.Instance.GetAllCloneList();
		foreach (var fightObj in processList) {
			fightObj.Process();
		}

		Singleton<DungeonStandMgr>.Instance.CheckStandChange();
		Singleton<DungeonStandMgr>.Instance.CheckRunOverlap();
	}

	/// <summary>
	/// Destroys the fail mask if present and clears DungeonMgr.CurDungeon. ExtraHandle checks that
	/// field to stop.
	/// </summary>
	public virtual void OnEnd() {
		if (failBg != null) {
			UnityEngineExtends.Destroy(failBg.gameObject);
			failBg = null;
		}
		ended = true;
		Send.UnregisterMsg(SendType.StartBattle, OnStartBattle);
		Req.UnregisterMsg(ReqType.SkillCommand, OnSkillCommand);
		Singleton<DungeonMgr>.Instance.CurDungeon = null;
	}

	protected void OnStartBattle(object[] _objs) {
		bool enableTime = (bool)_objs[0];
		// A false value never turns an already running timer off.
		if (enableTime) {
			startLimitTime = true;
		}
	}

	/// <summary>
	/// After the dead object is removed, every ally of its side gets a new CheckExtraSkillAwake.
	/// </summary>
	public virtual void CheckDie(BaseFightObj obj) {
		Send.SendMsg(SendType.DieRefresh, obj.sid, obj.RefreshId);
		Singleton<ObjectControlMgr>.Instance.RemoveObject(obj.sid);
		var friendList = Singleton<ObjectControlMgr>.Instance.GetFriendList(obj.fightGroupType);
		foreach(var fo in friendList.Values) {
			Singleton<ObjectControlMgr>.Instance.CheckExtraSkillAwake(fo);
		}
	}

	protected void DelSummon() {
		// Iterates over a list built from allObjList.Values rather than the dictionary itself, and
		// sets HP to 0 for every living non-Player object.
		List<BaseFightObj> enemies = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.allObjList.Values);
		foreach (var bf in enemies) {
			if (!bf.IsDeath() && bf.roleType != RoleType.Player) {
				bf.CurHP = 0;
			}
		}
	}

	protected IEnumerator DelayHandle(EventDelegate.Callback func, bool _win) {
		yield return new WaitForSeconds(delayTime);
		// Only a won Normal dungeon passes func to the DungeonEndShow message instead of calling
		// it directly.
		if (dungeonType == DungeonType.Normal && _win) {
			WinMsg.SendMsg(WinMsgType.DungeonEndShow, Singleton<CombatMgr>.Instance.currentLevelID, func);
		}
		else {
			func();
		}
	}

	protected virtual void VictoryHandle() {
		EndHandle();
	}

	protected virtual void FailHandle() {
		EndHandle();
		AddFailMask();
	}

	public void AddOnePlayerCheck(CardInfo cardInfo, TeamType teamType, float curAttack, int maxHpInGame) {
		if (checks.Count < 1) {
			return;
		}
		CardCheck.data newCard = new CardCheck.data();
		newCard.attack = (int)cardInfo.GetCardAtk(teamType);
		newCard.defence = (int)cardInfo.GetCardDef(teamType);
		newCard.maxHP = (int)cardInfo.GetCardHp(teamType);
		newCard.critDmg = cardInfo.GetRuneAddition(BuffType.CritDamage); 
		newCard.critLv = (int)cardInfo.GetCardCritLevel(teamType);
		newCard.tenaLv = (int)cardInfo.GetCardTenacityLevel(teamType);
		newCard.dodgeLv = (int)cardInfo.GetCardDodgeLevel(teamType);
		newCard.hitLv = (int)cardInfo.GetCardHitLevel(teamType);
		newCard.parryLv = (int)cardInfo.GetCardParryLevel(teamType);
		newCard.peneLv = (int)cardInfo.GetCardPenetrateLevel(teamType);
		newCard.finalDmg = cardInfo.GetEquipsAddition(BuffType.DamageBonus); 
		newCard.finalDef = cardInfo.GetEquipsAddition(BuffType.DefenseBonus);
		newCard.level = cardInfo.level;
		newCard.refId = cardInfo.cardData.ID;
		newCard.sId = cardInfo.sId;
		newCard.skillLv1 = cardInfo.GetSkillRealLevel(0);
		newCard.skillLv2 = cardInfo.GetSkillRealLevel(1);
		newCard.skillLv3 = cardInfo.GetSkillRealLevel(2);
		newCard.skillLv4 = cardInfo.GetSkillRealLevel(3);
		newCard.attackInGame = (int)curAttack;
		newCard.maxHPInGame = maxHpInGame;
		checks[0].cards.Add(newCard);
	}

	public void AddOneMonsterCheck(BaseFightObj fightObj) {
		if (fightObj == null) {
			Debug.LogError("monster obj is null");
			return;
		}
		// Up to nine monsters are recorded, and bosses are always recorded. The cast to
		// MobFightObj only happens once nine are stored. EndHandle passes only MobFightObj
		// instances.
		if (checks[0].monsters.Count < 9 || ((MobFightObj)fightObj).isBoss) { //记录当前关卡小怪的数量
			MonsterCheck.data newMonster = new MonsterCheck.data();
			newMonster.refId = fightObj.cardId;
			newMonster.level = fightObj.level;
			newMonster.curHp = (int)fightObj.localCurHp;
			newMonster.maxHp = (int)fightObj.localMaxHp;
			newMonster.battleTime = (int)fightObj.ai.battleTime;
			newMonster.attackCount = fightObj.ai.attackCount;
			newMonster.beAttackedCount = fightObj.beAttackedCount;
			newMonster.hpReducedCount = (int)fightObj.hpReducedCount;
			newMonster.isDead = fightObj.isDeath;
			checks[0].monsters.Add(newMonster);
		}
	}

	public void AddOnePlayerDeadCheck(BaseFightObj obj) {
		if (obj == null) {
			return;
		}
		if (obj is PlayerFightObj == false) {
			return;
		}
		if (obj.roleType != RoleType.Player) {
			return;
		}
		if (((PlayerFightObj)obj).cardInfo == null) {
			return;
		}
		// Adds skill-cast count and total rage to every stored card with the same sId as the dead
		// player's card.
		for (int i = 0; i < checks[0].cards.Count; i ++) {
			CardCheck.data card = checks[0].cards[i];
			if (card == null) {
				continue;
			}
			if (card.sId == ((PlayerFightObj)obj).cardInfo.sId) {
				card.activitySkillCount = obj.activitySkillCount;
				card.allRage = (int)obj.rageAllAdd;
			}
		}
	}

	/// <summary>
	/// Stats are gathered before ObjectControlMgr.Clear runs. Monster records come from the defend
	/// list and player records from the attack list, then buffs are cleared on all objects.
	/// </summary>
	protected virtual void EndHandle() {
		List<BaseFightObj> requestList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);
		for (int i = 0; i < requestList.Count; i ++) {
			BaseFightObj fightObj = requestList[i];
			if (fightObj == null) {
				continue;
			}
			if (fightObj is MobFightObj) {
				AddOneMonsterCheck(fightObj);
			}
		}
		requestList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values);
		for (int i = 0; i < requestList.Count; i++) {
			BaseFightObj fightObj = requestList[i];
			if (fightObj == null) {
				continue;
			}
			AddOnePlayerDeadCheck(fightObj);
		}
		requestList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.allObjList.Values);
		for (int i = 0; i < requestList.Count; i ++) {
			BaseFightObj fightObj = requestList[i];
			if (fightObj == null) {
				continue;
			}
			fightObj.buffMgr.ClearAllBuff();
		}
		ended = true;
		OrbitFollowCameraCtrl.inst.start = false;
		// A pending skill camera reset runs once and is then dropped.
		if (OrbitFollowCameraCtrl.inst.skillResetHandle != null) {
			OrbitFollowCameraCtrl.inst.skillResetHandle();
			OrbitFollowCameraCtrl.inst.skillResetHandle = null;
		}
		Singleton<ObjectControlMgr>.Instance.Clear();

		PluginSingleton<LocalAssetMgr>.Instance.ClearAllEffect();
		Send.SendMsg(SendType.ShowFightEnd);
		ActorProjectorMgr.HideAllGoldCoin();
		ActorProjectorMgr.HideAllBlood();
		ActorProjectorMgr.HideBossRing();
		// Music keeps playing only in TrailDungeon.
		if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType != DungeonType.TrailDungeon) {
			SoundManager.instance.StopMusic(true);
		}

		//结束
		if (PluginSingleton<VersionMgr>.Instance.supportWeRec) {
			if (PluginSingleton<VersionMgr>.Instance.GetCloseWeRec() == false) {
			PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(4);
			CoDelegator.Coroutine(EndWeRec());
		}
	}
	}

	/// <summary>
	/// Waits WaitWeRecTime, then repeats WeRecSDKInterface(2) once per second for as long as
	/// isRecording stays true.
	/// </summary>
	public IEnumerator EndWeRec() {
		yield return new WaitForSeconds(PluginSingleton<GeneralDefine>.Instance.WaitWeRecTime);
		while (PluginSingleton<VersionMgr>.Instance.isRecording) {
			PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(2);
			yield return new WaitForSeconds(1);
		}
	}

	private void AddFailMask() {
		RefIcon temp = null;
		if (RefIcon.icon.TryGetValue(FAIL_SPRITE_ID, out temp)) {
			failBg = NGUITools.AddSprite(WindowManager.uiRoot, PluginSingleton<AtlasMgr>.Instance.GetAtlas(temp.AtlasName, FAIL_SPRITE_ID), temp.SpriteName);
			failBg.name = "failBg";
			// The 5000 by 5000 sprite and its collider of the same size cover the whole UI root,
			// so the mask takes NGUI input over that area.
			failBg.width = 5000;
			failBg.height = 5000;
			BoxCollider boxCollider = failBg.gameObject.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(5000, 5000, 0);
			failBg.color = Color.black;
			failBg.alpha = 1;
			Launch.Coroutine(FailMask());
		}
	}

	private IEnumerator FailMask() {
		float startTime = Time.time;
		float total = DELAY_TIME;
		// Alpha is set to half the elapsed fraction of DELAY_TIME, so 1s in gives 0.25, ending
		// near 0.5 after 2s.
		while (Time.time - startTime < total) {
			float interval = (Time.time - startTime) / total;
			failBg.alpha = 0.5f * interval;
			yield return null;
		}
	}

	/// <summary>
	/// Null cards sort after all non-null ones, and non-null cards sort by ascending StandID.
	/// </summary>
	public static int SortByStandId(CardInfo a, CardInfo b) {
		if (a == null) {
			return 1;
		}
		if (b == null) {
			return -1;
		}
		return a.cardData.StandID.CompareTo(b.cardData.StandID);
	}

	protected virtual void EndDungeon() {

	}

	/// <summary>
	/// Drives extra objects each frame while they still have commands, and drops each one whose
	/// command queue is empty. It iterates a snapshot because removing from the dictionary during
	/// its own enumeration would throw. The snapshot is rebuilt after removals. The loop stops
	/// early if the dungeon is cleared or replaced, detected by a sid change.
	/// </summary>
	protected IEnumerator ExtraHandle() {
		List<BaseFightObj> extraList = new List<BaseFightObj>(extraObjList.Values);
		int dungeonSid = Singleton<DungeonMgr>.Instance.CurDungeon.sid;
		while (extraObjList.Count > 0) {
			if (Singleton<DungeonMgr>.Instance.CurDungeon == null) {
				Debug.LogError("副本已终结 强制终结进程");
				yield break;
			}
			if (Singleton<DungeonMgr>.Instance.CurDungeon.sid != dungeonSid) {
				Debug.LogError("副本SID不匹配：" + dungeonSid + "/" + Singleton<DungeonMgr>.Instance.CurDungeon.sid);
				yield break;
			}
			foreach (var extraObj in extraList) {
				if (extraObj.commandMng.hasCommand) {
					extraObj.ProcessExtra();
				}
				else {
					extraObjList.Remove(extraObj.sid);
				}
			}
			if (extraList.Count != extraObjList.Count) {
				extraList = new List<BaseFightObj>(extraObjList.Values);
			}
			yield return null;
		}
	}

	public bool IsEnd() {
		return ended;
	}

	public bool IsStart() {
		return started;
	}

	protected void AddCreatProgress() {
		curCreatNum ++;
		if (totalCreatNum == 0) {
			Debug.LogError("loading数据异常");
			return;
		}
		// Loading goes from 54 to 84 as creation runs. With totalCreatNum 10 and curCreatNum 5,
		// progress is 54 + 0.5 × 30 = 69.
		Singleton<StageMgr>.Instance.SetProgress((int)(54 + curCreatNum * 1.0f / totalCreatNum * MIN_CHECK_TIME));
		if (curCreatNum == totalCreatNum) {
			creatComplete = true;
		}
	}

	/// <summary>
	/// Outside arena, the first Player-role object in the attack list becomes leader and
	/// playerFightObj.
	/// </summary>
	protected void ChangeLeader() {
		//暂时先写死
		if (Singleton<DungeonMgr>.Instance.IsArena()) {
			return;
		}
		foreach (var fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values) {
			if (fightObj.roleType != RoleType.Player) {
				continue;
			}
			((PlayerFightObj)fightObj).SetLeader();
			playerFightObj = fightObj;
			break;
		}
	}
}
