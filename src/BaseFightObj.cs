/*
 * Holds one combatant's combat state, built from card and skill tables: stats, HP, energy, status
 * flags and its skill id lists. Init fills stats and the AI first, then creates the skill, buff
 * and command managers. After that, per-frame calls drive the AI, skills, buffs, commands and
 * energy regeneration. Injured runs an incoming hit through triggers, immunities, shields and
 * links before lowering HP. Each change of HP, energy, speed or state is sent out as a message
 * keyed by sid, and any HP that reaches zero goes through DeadHandle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseFightObj
{
    /// <summary>
    /// Seconds between passive energy ticks in ProcessEveryTime.
    /// </summary>
    private const float EnergyUpdateTime = 1f;
    public int level = 1;
    public int dungeonSid;
    public int sid;
    public int cardId;
    public int RefreshId = 0;
    public FightGroupType fightGroupType;
    public CampType campType;//阵营
    public GenderType genderType;//性別
    public CombatType combatType;//职业
    public ElementType elementType = ElementType.ET_NONE;/// < 属性类型
    public RoleType roleType;

    public int group;            /// < 分组

    public float baseAtk;			/// < 基础攻击
    public float atkPer;			/// < 攻击百分比
    public float baseDef;			/// < 基础防御
    public float defPer;			/// < 防御百分比
    public float baseMaxHP;			/// < 基础血量
    public float maxHpPer;			/// < 血量百分比
    public float maxHP;             /// < 现在最大血量
    /// <summary>
    /// Random offset picked once per object; curHP keeps its value as recordHp plus this offset, so
    /// the offset cancels out on read.
    /// </summary>
    private float randomHp = UnityEngine.Random.Range(100, 1000);
    /// <summary>
    /// HP minus randomHp; it is only read and written through the curHP property.
    /// </summary>
    private float recordHp;

    /// <summary>
    /// Raw HP with no clamping, triggers or messages. Code that must skip those side effects writes
    /// here instead of CurHP.
    /// </summary>
    protected float curHP
    {
        get
        {
            return this.recordHp + this.randomHp;
        }
        set
        {
            this.recordHp = value - this.randomHp;
        }
    }


    float maxEnergy;                     /// < 能量上限
    protected float curEnergy;                      /// < 现能量
    public float critLevel;          /// < 暴击强度 暂时不用了
    public float critRate;         /// < 暴击概率
    public float critDamage;      /// < 暴击伤害
    public float critResistLevel;	     /// < 暴击抵抗强度 暂时不用了
    public float critResistRate;  /// < 暴击抵抗概率
    public float critDamageDefense;/// < 抵挡暴击伤害

    public float baseSpeed;        /// < 基础移动速度
    public float speed;             /// < 移动速度固有值
    public float speedPer;          /// < 移动速度加成
    public float atkSpeed;          /// < 攻击速度固有值
    public float atkSpeedDown;      /// < 攻击速度减缓
    public float doDgeLevel;         /// < 闪避强度 暂时不用了
    public float doDge;       /// < 闪避概率
    public float percisionLevel;     /// < 精准强度 暂时不用了
    public float percision;   /// < 精准概率
    public float parryLevel;		 /// < 格挡强度 暂时不用了	
    public float parry;     /// < 格挡概率
    public float breakParryLevel;   /// < 破除格挡强度 暂时不用了	
    public float breakParry;/// < 破除格挡概率
    /// <summary>
    /// Both parry rates start from the same ParryFactor setting.
    /// </summary>
    public float parryReduceRate = PluginSingleton<GeneralDefine>.Instance.ParryFactor;///<格挡减免比率
    public float parryBackRate = PluginSingleton<GeneralDefine>.Instance.ParryFactor;///<破格的返弹比率

    public float finalDamage;		/// < 最终伤害值
    public float finalDamagePer;	/// < 最终伤害值百分比
    public float finalDefense;		/// < 最终防御值
    public float finalDefensePer;	/// < 最终防御值百分比
    public float damagePer;			
    float defensePer;
    public float maxHpDamagePer;	/// < 对方最大生命值百分比伤害，
    public float curHpDamagePer;	/// < 对方当前生命值百分比伤害
    public float healNum;			/// < 治疗固定值
    public float healPer;			/// < 治疗百分比
    public float healedNum;		    /// < 被治疗固定值
    public float healedPer;			/// < 被治疗百分比
    public float sunder;			/// < 穿透固定值
    public float sunderPer;			/// < 穿透百分比
    public float hpLeechNum;		/// < 生命吸取固定值
    public float hpLeechPer;		/// < 生命吸取百分比
    public float elementPer;		/// < 元素加成值
    public float arenaDamagePer;	/// < 竞技场伤害加成固定值

    public float longDmgPer;		/// < 远程攻击伤害
    public float longDefPer;		/// < 远程受到的伤害

    public float shortDmgPer;		/// < 近程攻击伤害
    public float shortDefPer;		/// < 近程受到的伤害 	

    public float maleDmgPer;		/// < 男性攻击伤害
    public float maleDefPer;		/// < 男性受到的伤害 

    public float femaleDmgPer;		/// < 女性攻击伤害
    public float femaleDefPer;		/// < 女性受到的伤害 

    public float supportDmgPer;		/// < 魔攻攻击伤害
    public float supportDefPer;		/// < 魔攻受到的伤害 	

    public float atkDmgPer;			/// < 猛攻攻击伤害
    public float atkDefPer;			/// < 猛攻受到的伤害 	

    public float defDmgPer;			/// < 魔防攻击伤害
    public float defDefPer;			/// < 魔防受到的伤害 

    public float activeSkillDmgPer; /// < 额外技能伤害
    public float activeSkillDefPer; /// < 额外技能受到的伤害 

    public float normalSkillDmgPer; /// < 普通技能伤害
    public float normalSkillDefPer; /// < 普通技能受到的伤害 

    public float easternDmgPer;	    /// < 中土攻击伤害
    public float easternDefPer;	    /// < 中土受到的伤害 

    public float westernDmgPer;		/// < 西域攻击伤害
    public float westernDefPer;		/// < 西域受到的伤害 

    public float kingdomsDmgPer;	/// < 玛雅攻击伤害
    public float kingdomsDefPer;	/// < 玛雅受到的伤害 

    public float blizzardDmgPer;	/// < 西方古国攻击伤害
    public float blizzardDefPer;	/// < 西方古国受到的伤害 

    public float noneDamagePer;		/// < 光攻击伤害
    public float windDamagePer;		/// < 风攻击伤害
    public float earthDamagePer;	/// < 地攻击伤害	
    public float waterDamagePer;	/// < 水攻击伤害	
    public float fireDamgagePer;	/// < 火攻击伤害	

    public float noneDefPer;		/// < 光受到的伤害	
    public float windDefPer;		/// < 风受到的伤害	
    public float earthDefPer;		/// < 地受到的伤害	
    public float waterDefPer;		/// < 水受到的伤害	
    public float fireDefPer;		/// < 火受到的伤害	
    public bool inInjured = false;              //重伤状态
    public bool inSunderArmor = false;          //破甲状态
    public bool inPoisoning = false;            //中毒状态
    public bool inFrost = false;                //冰冻状态
    public bool inBurn = false;                 //燃烧状态
    public bool inDoubleClickMove = false;          //双击，2速
    public float warningRange;                  //警戒范围
    public float attackRange;                   //攻击范围
    public int attackCount;                 //连击

    public int normalAttackId;
    public int specAttackId;


    public int activeSkillId;
    public int extraActiveSkillId;
    public int extraLinkSid;
    public int extraSkillOne;
    public int extraSkillTwo;
    public int extraSkillThree;

    public BuffMgr buffMgr;                  //掌管所有buff
    public SkillInfoMng skillInfoMng;               //掌管所有技能

    /// <summary>
    /// Set of ids treated as the active skill chain: the card's active skill, its associated skill,
    /// and any extra active skill with its associated skill. IsCastActiveSkill checks keys only;
    /// the bool value is not read here.
    /// </summary>
    public Dictionary<int, bool> activeLinkSkillId = new Dictionary<int, bool>();   //技能链的主动技能

    public BaseAI ai;
    public CommandMng commandMng;
    /// <summary>
    /// Parallel to skillLvList: the level at index i belongs to the skill id at index i, so every
    /// Add to one list is paired with an Add to the other.
    /// </summary>
    public List<int> skillIdList = new List<int>();      //技能id
    public List<int> skillLvList = new List<int>();      //技能等级
    /// <summary>
    /// Time.time of the last energy tick; it starts at 0, so the first ProcessEveryTime after one
    /// second of game time grants energy at once.
    /// </summary>
    private float lastUpdateEnergyTime = 0;             //每秒恢复能量时间
    public bool startAI = true;                 //打开ai
    public bool revCommand = true;              //打开接受命令
    /// <summary>
    /// Damage taken that has not yet turned into energy; CheckInjuryEnergyRecovery carries the
    /// remainder below one threshold between hits.
    /// </summary>
    private float cumulativeDamage = 0;             //累积伤害值，用于减少能量
    /// <summary>
    /// Lowered by each damage amount applied in Injured; it is not clamped here.
    /// </summary>
    public float localCurHp = 0;                    //双方本地战报伤害
    public float localMaxHp = 0;                    //双方本地战报伤害
    /// <summary>
    /// Running total of requested energy gains, counted before clamping to MaxEnergy.
    /// </summary>
    public float rageAllAdd = 0;                    //单场战斗综合能量增加
    public int activitySkillCount = 0;              //技能释放次数
    public bool isDeath = false;

    public Vector3 hitSkillPos = Vector3.zero;

    /// <summary>
    /// Multiplier applied in the CurEnergy setter. InitFightProp sets it to 1.
    /// </summary>
    public float energyRate;                  //通用能量回复系数
    public float hpSourcePer;                  //血量加成系数

    private bool inMove = false;              //移动的标志
    private bool inAttack = false;
    public bool inPreCast = false;                      //预施法标记，用于处理如果预施法阶段就死亡对技能的影响
    /// <summary>
    /// Counts only hits in Injured that get past the immunity, shield and holy-shield returns.
    /// </summary>
    public int beAttackedCount = 0;                //被攻击得次数，用来防止agent移动敌人
    public float hpReducedCount = 0; //减少的hp

    public bool inBattle = false;
    public bool inDamageImmunity = false;
    public bool ScaleDown = false;
    public bool inSoulLink = false;
    public bool inAttackLimit = false;    //接到技能的上限

    /// <summary>
    /// Master control flag. The knock-down, pull, knock-back, knock-fly, charm, fear, hypnosis and
    /// stop-anim setters all route through InBeControlled; CanAttack and CanMove read it.
    /// </summary>
    private bool inBeControlled = false;
    private bool inKnockDown = false;
    private bool inPull = false;
    private bool inKnockBack = false;
    private bool inKnockFly = false;
    private bool inImprisonment = false;
    private bool inSilence = false;
    private bool inCharm = false;
    private bool inTaunt = false;
    private bool inFear = false;
    private bool inBlinding = false;
    private bool inHypnosis = false;
    private bool inNoReplyEnergy = false;
    private bool inContinuedCast = false;
    private bool inStopAllAnim = false;
    private bool inBeSealPassiveSkill = false;
    private bool inNoReplyHp = false;

    private float damageLinkPer = 0;                   //伤害链接百分比

    /// <summary>
    /// Order matters: Start runs InitFightProp and InitAI before skillInfoMng, buffMgr and
    /// commandMng exist. Anything reached from those two methods must therefore not touch the
    /// managers. If no dungeon is current, an error is logged, dungeonSid stays 0 and init goes on.
    /// </summary>
    public virtual void Init(int _sid, int _cardId)
    {

        if (Singleton<DungeonMgr>.Instance.CurDungeon != null)
            this.dungeonSid = Singleton<DungeonMgr>.Instance.CurDungeon.sid;
        else
            Debug.LogError("副本不存在");

        this.sid = _sid;
        this.cardId = _cardId;


        Start();
        skillInfoMng = new SkillInfoMng(this);
        buffMgr = new BuffMgr();
        commandMng = new CommandMng(this);
    }

    void Start()
    {
        InitFightProp();
        InitAI();
    }

    protected virtual void InitFightProp()
    {

        // On an unknown card id every stat keeps its default, and no skills are set up because the
        // method returns before InitActivitySkill and InitPassiveSkill.
        var refCard = RefCard.GetCardData(this.cardId);
        if (refCard == null)
        {
            Debug.LogError("错误的cardId：" + this.cardId);
            return;
        }

        elementType = refCard.ElementID;

        this.level = refCard.CardLevel;

        baseAtk = refCard.Attack;
        atkPer = 0.0f;

        baseDef = refCard.Defense;
        defPer = 0.0f;

        baseMaxHP = refCard.MaxHp;
        maxHpPer = 0.0f;

        // maxHpPer was just reset to 0, so maxHP equals baseMaxHP here.
        maxHP = baseMaxHP * (1 + maxHpPer);
        // Writes the raw curHP, not the CurHP property: that setter calls skillInfoMng, which is
        // still null during Init.
        curHP = maxHP;
        maxEnergy = 100;
        curEnergy = 0;

        critLevel = 0.0f;
        critRate = refCard.CritRate / 10000;
        critDamage = refCard.CriticalDamage / 10000;

        critResistLevel = 0.0f;
        critResistRate = refCard.CritResistRate / 10000;
        critDamageDefense = 0;

        speed = refCard.MoveSpeed;
        baseSpeed = speed;
        // Table values are scaled by 1/10000; e.g. 2500 becomes 0.25.
        atkSpeed = refCard.AtkSpeed / 10000.0f;

        doDgeLevel = 0.0f;
        doDge = refCard.Dodge / 10000;

        percisionLevel = 0.0f;
        percision = refCard.Percision / 10000;

        parryLevel = 0.0f;
        parry = refCard.Parry / 10000;

        breakParryLevel = 0.0f;
        breakParry = refCard.BreakParry / 10000;

        finalDamage = refCard.GetFinalDamage(this.level);
        finalDamagePer = 0.0f;

        finalDefense = refCard.GetFinalDefense(this.level);
        finalDefensePer = 0.0f;


        damagePer = 0.0f;
        // Goes through the property, so the value is raised to at least
        // GeneralDefine.MinDefensePer rather than left at 0.
        DefensePer = 0.0f;

        maxHpDamagePer = 0.0f;
        curHpDamagePer = 0.0f;

        healNum = 0.0f;
        healPer = 0.0f;

        healedNum = 0.0f;
        healedPer = 0.0f;

        sunder = 0.0f;
        sunderPer = 0.0f;

        hpLeechNum = 0.0f;
        hpLeechPer = 0.0f;

        arenaDamagePer = 0.0f;

        energyRate = 1;
        hpSourcePer = 1;

        // The table range is divided by 100 and then scaled by FixWarningFactor. It may be raised
        // to attackRange further down.
        warningRange = (float)refCard.WatchRange / 100 * PluginSingleton<GeneralDefine>.Instance.FixWarningFactor;

        this.normalAttackId = refCard.BaseSkillID;
        this.activeSkillId = refCard.ActiveSkillID;
        this.specAttackId = 0;
        // Passive slots 1 to 3 are copied out when present, otherwise 0; slot 0 is handled in
        // InitPassiveSkill, where it becomes specAttackId.
        this.extraSkillOne = refCard.PassiveSkillID.Count >= 2 ? refCard.PassiveSkillID[1] : 0;
        this.extraSkillTwo = refCard.PassiveSkillID.Count >= 3 ? refCard.PassiveSkillID[2] : 0;
        this.extraSkillThree = refCard.PassiveSkillID.Count >= 4 ? refCard.PassiveSkillID[3] : 0;

        campType = refCard.CampType;
        genderType = refCard.GenderType;
        combatType = refCard.CombatTypeID;

        // Both lists are cleared together to keep them index-aligned before the normal, special,
        // active and passive ids are appended in that order.
        this.skillIdList.Clear();
        this.skillLvList.Clear();
        RefSkillInfo refSkillNormal = RefSkillInfo.GetRefSkillInfo(normalAttackId);
        if (refSkillNormal != null)
        {
            // Same scaling as the warning range (/100, then a factor); the warning range is then
            // raised so it never falls short of the attack range.
            attackRange = refSkillNormal.CastDistance / 100 * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor;
            warningRange = Mathf.Max(warningRange, attackRange);
        }

        if (normalAttackId != 0)
        {
            skillIdList.Add(normalAttackId);
            skillLvList.Add(1);
        }

        // specAttackId was set to 0 just above, so this branch adds nothing during init.
        // InitPassiveSkill later sets specAttackId from the first passive, and that skill is added
        // to the lists there.
        if (specAttackId != 0)
        {
            skillIdList.Add(specAttackId);
            skillLvList.Add(1);
        }

        InitActivitySkill();

        InitPassiveSkill();
    }

    /// <summary>
    /// Adds the active skill and, if one is configured, its associated skill, each at level 1.
    /// Dictionary.Add throws if an id is already a key, e.g. when the associated id equals the
    /// active id.
    /// </summary>
    protected virtual void InitActivitySkill()
    {
        if (activeSkillId != 0)
        {
            this.skillIdList.Add(activeSkillId);
            this.activeLinkSkillId.Add(activeSkillId, true);
            this.skillLvList.Add(1);
            RefSkillInfo refSkillAct = RefSkillInfo.GetRefSkillInfo(activeSkillId);
            if (refSkillAct != null && refSkillAct.AssociatedSkillId != 0)
            {
                this.skillIdList.Add(refSkillAct.AssociatedSkillId);
                this.activeLinkSkillId.Add(refSkillAct.AssociatedSkillId, true);
                this.skillLvList.Add(1);
            }
        }
    }

    /// <summary>
    /// For each passive id on the card: adds the skill, its associated skill and any extra-damage
    /// refresh skills, all at one computed level. Ids with no skill-table entry are skipped
    /// entirely.
    /// </summary>
    protected virtual void InitPassiveSkill()
    {
        var refCard = RefCard.GetCardData(this.cardId);
        for (int i = 0; i < refCard.PassiveSkillID.Count; i++)
        {
            int skillId = refCard.PassiveSkillID[i];
            RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(skillId);;
            // Level is card level minus the start level for this slot, floored at 1. The index is
            // capped at 3, so the fifth and later passives share slot 3's start level. For
            // example, a card at level 20 with a slot start of 5 gives level 15.
            int skillLv = Mathf.Max(this.level - CardInfo.skillStartLevel[Mathf.Min(i, 3)], 1);
            if (refSkillInfo != null)
            {
                skillIdList.Add(skillId);
                skillLvList.Add(skillLv);
                if (refSkillInfo.AssociatedSkillId != 0)
                {
                    skillIdList.Add(refSkillInfo.AssociatedSkillId);
                    skillLvList.Add(skillLv);
                }

                if (refSkillInfo.SettleType == SettleType.ExtraSkillDamage)
                {
                    // ExtraParameter is a ';'-separated list of skill ids; int.Parse throws on any
                    // entry that is not an integer, including an empty one.
                    string[] skills = refSkillInfo.ExtraParameter.Split(new char[] { ';' });
                    for (int j = 0; j < skills.Length; j++)
                    {
                        int refreshSkillId = int.Parse(skills[j]);
                        skillIdList.Add(refreshSkillId);
                        skillLvList.Add(skillLv);
                    }
                }

                // Only slot 0, and only when its skill exists, becomes specAttackId; DoAttack then
                // tags it as AT_ADDNORMAL.
                if (i == 0) //第一个被动技实装增加附加攻击
                    specAttackId = refSkillInfo.SkillId;
            }

        }
    }

    /// <summary>
    /// Virtual so subtypes can install a different AI; it runs during Init before the managers
    /// exist.
    /// </summary>
    protected virtual void InitAI()
    {
        this.ai = new BaseAI(this);
    }


    //重载
    void ProcessAI()
    {
        // The AI is skipped for dead objects and while startAI is off.
        if (this.IsDeath() || !startAI)
            return;

        if (ai != null)
            ai.Process();
    }

    /// <summary>
    /// Only one extra active skill can be held at a time: a second call while one is set is
    /// ignored. It is registered with skillInfoMng at the given level, and it and its associated
    /// skill are marked in activeLinkSkillId via the indexer, so repeats overwrite rather than
    /// throw.
    /// </summary>
    public void AddExtraActiveSkill(int skillId, int skillLv, int linkSid)
    {   //实测只能加一次
        if (this.extraActiveSkillId != 0)
            return;

        this.extraActiveSkillId = skillId;
        this.extraLinkSid = linkSid;

        // Reached only when skillId is 0: the field stays 0 and nothing is registered.
        if (this.extraActiveSkillId == 0)
            return;

        this.skillInfoMng.AddOneSkill(this.extraActiveSkillId, skillLv);
        this.activeLinkSkillId[this.extraActiveSkillId] = true;
        RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(extraActiveSkillId);
        if (refSkill != null && refSkill.AssociatedSkillId != 0)
        {
            this.skillInfoMng.AddOneSkill(refSkill.AssociatedSkillId, skillLv);
            this.activeLinkSkillId[refSkill.AssociatedSkillId] = true;
        }
        Send.SendMsg(SendType.ChangeActiveSkill, sid);
    }

    /// <summary>
    /// Clears the extra active skill. If that skill is being cast right now, the actual skill
    /// removal is deferred to skillInfoMng.castEndCallBack so the cast can finish.
    /// </summary>
    public void RemoveExtraActiveSkill()
    {
        if (this.extraActiveSkillId == 0)
            return;

        if (this.extraActiveSkillId == skillInfoMng.castSkillId)
        {
            // Copies the id into a local because the field is zeroed a few lines below, before the
            // deferred callback runs.
            var removeId = this.extraActiveSkillId;
            Action act = () =>
            {
                DelExtraActiveSkill(removeId);
            };
            skillInfoMng.castEndCallBack = act;
        }
        else
        {
            DelExtraActiveSkill(this.extraActiveSkillId);
        }
        // The fields are reset and the message is sent at once, even when the skill removal itself
        // is deferred.
        this.extraActiveSkillId = 0;
        this.extraLinkSid = 0;
        Send.SendMsg(SendType.ChangeActiveSkill, sid);
    }

    /// <summary>
    /// Removes the skill and, when the table lists one, its associated skill from skillInfoMng.
    /// </summary>
    void DelExtraActiveSkill(int removeId)
    {
        skillInfoMng.RemoveOneSkill(removeId);

        RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(removeId);
        if (refSkill != null && refSkill.AssociatedSkillId != 0)
            skillInfoMng.RemoveOneSkill(refSkill.AssociatedSkillId);
    }

    /// <summary>
    /// Per-update step while alive, run in order: AI, skill ticking, buffs.
    /// </summary>
    public virtual void Process()
    {
        if (IsDeath())
            return;

        ProcessAI();

        skillInfoMng.Tick();

        this.buffMgr.Process();
    }

    /// <summary>
    /// Command ticking and the energy timer run before the death and startAI check, so they
    /// continue when the AI is skipped.
    /// </summary>
    public void ProcessEveryTime()
    {

        commandMng.Tick();

        // At most one tick per call; if several seconds have passed, only one EnergyRecoverySecond
        // amount is granted. The value is truncated to int first.
        if (Time.time - lastUpdateEnergyTime >= EnergyUpdateTime)
        {
            lastUpdateEnergyTime = Time.time;
            AddEnergy((int)PluginSingleton<GeneralDefine>.Instance.EnergyRecoverySecond);
        }

        if (IsDeath() || !startAI)
            return;

        if (ai != null)
            ai.ProcessEveryTime();
    }

    /// <summary>
    /// Ticks only the command queue, without AI, skills, buffs or energy.
    /// </summary>
    public void ProcessExtra()
    {
        commandMng.Tick();
    }

    /// <summary>
    /// Clamped HP setter that fires HP triggers, sends the HP message and starts death handling.
    /// </summary>
    public float CurHP
    {
        get
        {
            return curHP;
        }

        set
        {
            // Writing zero or less to an object that is already dead is ignored, so DeadHandle
            // runs once per death.
            if (curHP <= 0 && value <= 0)
                return;

            // Clamps to [0, maxHP]; e.g. with maxHP 1000, setting 1200 stores 1000 and setting -50
            // stores 0.
            float newvalue = Mathf.Min(maxHP, value);
            newvalue = Mathf.Max(newvalue, 0);
            if (newvalue != curHP)
            {
                curHP = newvalue;
                skillInfoMng.CheckHpTrigger();
                Send.SendMsg(SendType.ChangeCurHpValue, sid, (int)curHP, (int)maxHP);
            }
            // Checked even when the value did not change, but the guard above already filters the
            // dead-to-dead case.
            if (curHP <= 0)
            {
                DeadHandle();
            }
        }
    }

    /// <summary>
    /// Changing base max HP recomputes maxHP = baseMaxHP * (1 + maxHpPer). A rise adds the gained
    /// amount to current HP; a drop only clamps current HP. Dead objects store the new base but
    /// skip the rest.
    /// </summary>
    public float BaseMaxHp
    {
        get
        {
            return baseMaxHP;
        }
        set
        {
            baseMaxHP = value;
            if (curHP <= 0)
                return;

            float newMaxHP = baseMaxHP * (1 + maxHpPer);
            // Example: maxHP 1000 and curHP 600; a new max of 1200 gives curHP 800, while a new
            // max of 500 gives curHP 500.
            if (newMaxHP > maxHP)
                curHP += (newMaxHP - maxHP);
            else
                curHP = Mathf.Min(curHP, newMaxHP);

            maxHP = newMaxHP;
            curHP = Mathf.Min(maxHP, curHP);
            skillInfoMng.CheckHpTrigger();
            Send.SendMsg(SendType.ChangeCurHpValue, sid, (int)curHP, (int)maxHP);
        }
    }

    /// <summary>
    /// Same recompute and HP carry-over as BaseMaxHp, driven by the percentage. With base 1000,
    /// going from 0 to 0.2 raises maxHP to 1200 and curHP by 200.
    /// </summary>
    public float MaxHpPer
    {
        get
        {
            return maxHpPer;
        }
        set
        {
            maxHpPer = value;
            if (curHP <= 0)
                return;

            float newMaxHP = (baseMaxHP * (1 + maxHpPer));
            if (newMaxHP > maxHP)
                curHP += (newMaxHP - maxHP);
            else
                curHP = Mathf.Min(curHP, newMaxHP);

            maxHP = newMaxHP;
            curHP = Mathf.Min(maxHP, curHP);
            skillInfoMng.CheckHpTrigger();
            Send.SendMsg(SendType.ChangeCurHpValue, sid, (int)curHP, (int)maxHP);
        }
    }

    public float MaxHP
    {
        get
        {
            return maxHP;
        }
    }

    /// <summary>
    /// The assigned target is multiplied by energyRate before use. E.g. curEnergy 40, energyRate
    /// 1.5 and value 50 gives 75, a gain of 35. Only gains are blocked by inNoReplyEnergy and
    /// counted in rageAllAdd; the result is clamped to [0, MaxEnergy].
    /// </summary>
    public float CurEnergy
    {
        get
        {
            return curEnergy;
        }

        set
        {
            value *= this.energyRate;
            var addValue = value - curEnergy;
            if (addValue > 0)
            {
                if (this.inNoReplyEnergy)
                    return;

                rageAllAdd += addValue;
            }
            float newvalue = Mathf.Min(MaxEnergy, value);
            newvalue = Mathf.Max(newvalue, 0);
            if (curEnergy != newvalue)
            {
                curEnergy = newvalue;
                Send.SendMsg(SendType.EnergyChange, sid, (float)curEnergy, (float)maxEnergy);
            }
        }
    }

    /// <summary>
    /// Adds a delta without energyRate. Unlike the CurEnergy setter, inNoReplyEnergy blocks
    /// negative deltas here too. The result is clamped to [0, MaxEnergy], and a message is sent
    /// only on an actual change.
    /// </summary>
    public void AddEnergy(float addValue)
    {
        if (inNoReplyEnergy)
            return;

        if (addValue > 0)
        {
            rageAllAdd += addValue;
        }


        float newvalue = Mathf.Min(MaxEnergy, curEnergy + addValue);
        newvalue = Mathf.Max(newvalue, 0);
        if (curEnergy != newvalue)
        {
            curEnergy = newvalue;
            Send.SendMsg(SendType.EnergyChange, sid, (float)curEnergy, (float)maxEnergy);
        }
    }

    /// <summary>
    /// The message is sent only when the flag actually flips.
    /// </summary>
    public bool InMove
    {
        get
        {
            return inMove;
        }
        set
        {
            if (this.inMove == value)
            {
                return;
            }
            this.inMove = value;
            Send.SendMsg(SendType.ChangeInMove, sid, this.inMove);
        }
    }

    /// <summary>
    /// Same change-only rule as InMove; the message also carries RefreshId.
    /// </summary>
    public bool InAttack
    {
        get
        {
            return inAttack;
        }
        set
        {
            if (this.inAttack == value)
            {
                return;
            }
            this.inAttack = value;
            Send.SendMsg(SendType.ChangeInAttack, sid, this.inAttack, this.RefreshId);
        }
    }

    /// <summary>
    /// Death is derived from HP, not from the isDeath field, which only DeadHandle sets and only
    /// for mobs.
    /// </summary>
    public bool IsDeath()
    {
        return curHP <= 0;
    }

    /// <summary>
    /// Each of these view properties looks up the view object by sid on every read. When none is
    /// found, they fall back to zero vectors, an all-zero quaternion or radius and height 0.
    /// </summary>
    public virtual Vector3 position
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.position : new Vector3(0, 0, 0);
        }
    }

    public float radius
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.actorView.GetRadius() : 0;
        }
    }

    public float height
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.actorView.GetHeight() : 0;
        }
    }

    public Quaternion rotation
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.transform.rotation : new Quaternion(0, 0, 0, 0);
        }
    }

    public Vector3 eulerAngles
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.transform.eulerAngles : new Vector3(0, 0, 0);
        }
    }

    public Vector3 forward
    {
        get
        {
            BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject<BaseObject>(sid);
            return obj != null ? obj.transform.forward : new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Applies one attack result to this object, in this order: energy and result triggers; then
    /// the immunity and holy-shield checks, which turn the hit into DANGER and stop; then shields,
    /// skill and buff damage modifiers, return damage, soul-link split and damage link. Only after
    /// that is HP lowered, followed by post-damage triggers, energy from damage and entering
    /// battle. isCheckTrigger gates the energy and hurt triggers; CheckDamageLink gates return
    /// damage and both link effects.
    /// </summary>
    public virtual void Injured(AttackResultInfo _attackResultInfo, bool isCheckTrigger = true, bool CheckDamageLink = true)
    {
        int damage = _attackResultInfo.resultValue;

        // Dead targets ignore hits, including their triggers.
        if (curHP <= 0)
            return;

        BaseFightObj attacker = Singleton<ObjectControlMgr>.Instance.GetObject(_attackResultInfo.attackerSid);

        // Any hit, even a dodged or zero one, gives the defender energy first.
        if (isCheckTrigger)
            AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryBeAttack);

        // Each outcome fires the defender's and attacker's skill triggers for that outcome. Dodge
        // and parry give energy to the defender, a critical gives it to the attacker. The
        // attacker's triggers get only a null check, since the attacker may be gone.
        switch (_attackResultInfo.result)
        {
            case AttackResult.DODGE:
                skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.DODGE_ATTACKER);
                if (isCheckTrigger)
                    AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryDodge);

                if (attacker != null)
                    attacker.skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.ATTACKER_DODGE);
                break;
            case AttackResult.CRITICAL:
                skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.CRITICAL_DEFENDER);
                if (attacker != null)
                {
                    attacker.skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.CRITICAL_ATTACKER);
                    if (isCheckTrigger)
                        attacker.AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryCrit);
                }
                break;
            case AttackResult.PARRY:
                skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.PARRY_DEFENDER);
                if (isCheckTrigger)
                    AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryParry);

                if (attacker != null)
                    attacker.skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.ATTACKER_PARRY);
                break;
            case AttackResult.INVAILD_DODGE:
                if (attacker != null)
                    attacker.skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.ATTACKER_INVAILD_DODGE);
                break;
        }

        // Zero damage ends the hit here; a plain HIT with no damage sends nothing, any other
        // result still sends its message.
        if (damage <= 0)
        {
            if (_attackResultInfo.result != AttackResult.HIT)
                Send.SendMsg(SendType.OtherHurt, sid, _attackResultInfo, isCheckTrigger);
            return;
        }

        // Checked against the pre-shield damage, before immunities are known, so the kill trigger
        // may fire for a hit that is later blocked.
        if (CurHP <= damage)
            skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.KILL_TARGET);

        // The three blocking checks below all end the hit as DANGER with no HP loss; the holy
        // shield is used up by its check.
        if (attacker != null && buffMgr.CheckHasElementImmuity(attacker.elementType))
        {
            _attackResultInfo.result = AttackResult.DANGER;
            Send.SendMsg(SendType.OtherHurt, sid, _attackResultInfo, isCheckTrigger);
            return;
        }

        if (this.inDamageImmunity)
        {
            _attackResultInfo.result = AttackResult.DANGER;
            Send.SendMsg(SendType.OtherHurt, sid, _attackResultInfo, isCheckTrigger);
            return;
        }

        if (buffMgr.CheckAndRemoveHolyShield())
        {
            _attackResultInfo.result = AttackResult.DANGER;
            Send.SendMsg(SendType.OtherHurt, sid, _attackResultInfo, isCheckTrigger);
            return;
        }

        // The shield check returns the damage left over; the absorption shield then reports an
        // amount. When that amount is non-zero it is healed and the hit ends.
        var restDamage = buffMgr.CheckShield(damage);
        var absorpDamage = buffMgr.CheckAbsorptionShield(restDamage);
        if (absorpDamage != 0)
        {
            Heal((int)absorpDamage);
            return;
        }

        if (restDamage > 0)
        {
            // Damage is scaled by the skill multiplier and then passed through the buff-side
            // adjustment, truncating to int after each step.
            restDamage = (int)(restDamage * skillInfoMng.CheckDamageMore(restDamage, _attackResultInfo.attackerSid));
            restDamage = (int)(buffMgr.CheckDedication(restDamage, _attackResultInfo.attackerSid));
            if (isCheckTrigger)
            {
                skillInfoMng.CheckChanceTrigger(_attackResultInfo.attackerSid, CastConditions.OBJ_HURT);
                skillInfoMng.CheckCount(CastConditions.COND_CAST_ALLHURT);
            }
            skillInfoMng.CheckDamageMoreCast(restDamage);
            if (CheckDamageLink)
            {
                buffMgr.CheckReturnDamage(restDamage, _attackResultInfo.attackerSid);
            }
        }

        // A second holy-shield check, done after the modifiers; when it reports true the hit ends
        // without HP loss.
        if (restDamage > 0 && buffMgr.CheckAndRemoveHolyShieldAndHeal(this, restDamage))
            return;

        if (CheckDamageLink)
        {
            var soulLinkList = buffMgr.GetSoulLink(fightGroupType);
            if (soulLinkList.Count > 1)
            {
                // Damage is split evenly across every soul-linked member with a floor of 1; e.g.
                // 300 damage over 3 members leaves 100 here.
                restDamage = Mathf.Max(1, restDamage / soulLinkList.Count);
                buffMgr.CheckSoulLink(soulLinkList, restDamage, sid, _attackResultInfo.attackerSid);
            }
        }

        // While hypnotised, any hit that gets this far removes buff BuffType_55.
        if (inHypnosis)
        {
            this.buffMgr.RemoveBuff(BuffType.BuffType_55);
        }

        // The message carries the final damage after shields, modifiers and splits.
        _attackResultInfo.resultValue = restDamage;
        Send.SendMsg(SendType.OtherHurt, sid, _attackResultInfo, isCheckTrigger);
        if (this.DamageLinkPer > 0 && CheckDamageLink)
            this.buffMgr.CheckDamageLink(sid, restDamage, this.fightGroupType);

        this.beAttackedCount++;
        this.hpReducedCount += restDamage;
        this.localCurHp -= restDamage;
        // Through the CurHP property, so this may clamp to 0 and run DeadHandle before the lines
        // below.
        CurHP -= (float)restDamage;

        this.buffMgr.CheckAddDamage(restDamage);

        if (attacker != null)
            attacker.buffMgr.CheckAttackDamage(restDamage);

        // A target killed by this hit skips the fixed-HP-reduce trigger, energy from damage and
        // entering battle.
        if (CurHP <= 0)
            return;

        skillInfoMng.CheckFixHpReduce(restDamage);

        // Passed the raw incoming damage, not the amount left after shields and splits.
        CheckInjuryEnergyRecovery(damage);

        if (attacker == null)
            return;

        // A first hit from someone else pulls the AI into battle against the attacker; self-damage
        // does not.
        if (!this.ai.inBattle)
        {
            if (attacker.sid != sid)
            {
                this.ai.IntoBattle(attacker);
            }
        }
    }

    /// <summary>
    /// Each full EnergyRecoveryHpProportion * MaxHP of damage taken grants EnergyRecoveryInjury
    /// energy, and the remainder carries over. E.g. proportion 0.1 and MaxHP 1000 give a step of
    /// 100; 250 damage grants 2 steps and keeps 50.
    /// </summary>
    void CheckInjuryEnergyRecovery(int damage)
    {
        cumulativeDamage += damage;
        var rate = PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryHpProportion * this.MaxHP;
        var recoveryTime = (int)(cumulativeDamage / rate);
        // The step total is truncated to int before subtracting, so a fractional step size leaves
        // a little extra in the carry.
        cumulativeDamage -= (int)(recoveryTime * rate);
        AddEnergy((int)(recoveryTime * PluginSingleton<GeneralDefine>.Instance.EnergyRecoveryInjury));
    }

    /// <summary>
    /// Finalises a death: clears commands and buffs, sends OnDie, then runs the notices below, and
    /// for defenders in normal dungeons shows a gold drop.
    /// </summary>
    public void FocusDeadHandle()
    {
        commandMng.Clear();
        this.buffMgr.ClearAllBuff();
        Send.SendMsg(SendType.OnDie, sid);
        // The team, enemy and dungeon death notices run only when CheckSelfDeadTrigger returns
        // false. allObjList covers every object, and enemies additionally get ENEMY_MATE_END.
        if (!this.skillInfoMng.CheckSelfDeadTrigger())
        {
            foreach (var obj in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
                obj.skillInfoMng.CheckChanceTrigger(this.sid, CastConditions.TEAM_MATE_END);

            foreach (var obj in Singleton<ObjectControlMgr>.Instance.GetEnemyList(this.fightGroupType).Values)
                obj.skillInfoMng.CheckChanceTrigger(this.sid, CastConditions.ENEMY_MATE_END);

            Singleton<DungeonMgr>.Instance.CurDungeon.CheckDie(this);
        }

        if (this.fightGroupType == FightGroupType.Defend
            && Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Normal)
        {
            RefCard refCard = RefCard.GetCardData(cardId);
            if (refCard == null)
                return;

            // Unity's int Random.Range excludes the max, so the count is in [DropGoldRandomMin,
            // DropGoldRandomMax).
            int onceTimes = UnityEngine.Random.Range(PluginSingleton<GeneralDefine>.Instance.DropGoldRandomMin,PluginSingleton<GeneralDefine>.Instance.DropGoldRandomMax);
            // Integer division splits the dungeon's gold factor across the coins; e.g. 100 gold
            // over 3 coins gives 33 each.
            int onceGold = ((NormalDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).OneFactorGold / onceTimes;
            Action act = () => { Send.SendMsg(SendType.OnBattleGetGold, onceGold); };
            // The gold message is wrapped in a callback handed along with the coin display, not
            // sent here directly.
            Send.SendMsg(SendType.OnShowGoldCoin, sid, onceTimes, position, act);
        }
    }
    //处理即将死亡 和外部效果消失
    public void DeadHandle()
    {
        // Runs when HP reaches 0. It first registers the death with the current dungeon (mob or
        // player check), then stops continued and current casts. A non-boss mob that is knocked
        // back or flying while the dungeon is not over gets a queued Dead command instead of
        // immediate handling, so the final step waits for commandMng.Tick.
        if (this is MobFightObj)
        {
            if (Singleton<DungeonMgr>.Instance.CurDungeon != null)
            {
                this.isDeath = true;
                Singleton<DungeonMgr>.Instance.CurDungeon.AddOneMonsterCheck(this as MobFightObj);
            }
        }

        if (this is PlayerFightObj)
        {
            if (Singleton<DungeonMgr>.Instance.CurDungeon != null)
            {
                Singleton<DungeonMgr>.Instance.CurDungeon.AddOnePlayerDeadCheck(this as PlayerFightObj);
            }
        }

        if (InContinuedCast)
        {
            InContinuedCast = false;
        }

        skillInfoMng.CastStop();

        if (InKnockBack || InKnockFly)
        {
            if (!Singleton<DungeonMgr>.Instance.CurDungeon.IsEnd() && this is MobFightObj && !(this as MobFightObj).isBoss)
                commandMng.Push(new Command.Dead());
            else
                FocusDeadHandle();
        }
        else
        {
            FocusDeadHandle();
        }
    }

    /// <summary>
    /// Ignores non-positive amounts, dead targets and the no-HP-recovery state. The injured state
    /// halves the heal with integer division (7 becomes 3), and CurHP still clamps at maxHP. OnHeal
    /// reports the amount before clamping.
    /// </summary>
    public void Heal(int healValue, bool isPlayEffect = false)
    {
        if (healValue <= 0)
            return;
        if (curHP <= 0)
            return;

        if (inNoReplyHp)
            return;

        if (inInjured)     //重伤状态
        {
            healValue = healValue / 2;
        }

        CurHP += healValue;
        Send.SendMsg(SendType.OnHeal, sid, healValue, isPlayEffect);
    }

    /// <summary>
    /// Writes CurHP directly; coming back from 0 with a positive value passes the setter's dead
    /// guard. A non-positive value leaves the object dead.
    /// </summary>
    public void ReBirth(int healValue)
    {
        CurHP = healValue;
        Send.SendMsg(SendType.ReBirth, sid);
    }

    /// <summary>
    /// Casts a skill on a target after the death, control and continued-cast checks. A normal
    /// attack may be swapped for a triggered skill first; the final id then picks the attack type
    /// and, for active skills, the active-skill side effects.
    /// </summary>
    public void DoAttack(BaseFightObj _target, int skillId)
    {
        if (_target == null)
        {
            return;
        }
        if (!CanAttack())
            return;

        if (skillId == this.normalAttackId)
        {
            RefSkillInfo refSkillOrg = RefSkillInfo.GetRefSkillInfo(skillId);
            // CheckNormalAtkTrigger may return a different skill to use in place of the normal
            // attack.
            skillId = skillInfoMng.CheckNormalAtkTrigger();
            if (skillId != this.normalAttackId)
            {
                RefSkillInfo post = RefSkillInfo.GetRefSkillInfo(skillId);
                // A replacement that doesn't use the attack target picks its own target. One that
                // does is retargeted only when its select conditions differ from the normal
                // attack's, and then the AI's attack target follows the change.
                if (post != null && post.CastTarget != CastTarget.ATK_EXP)
                    _target = Singleton<ObjectControlMgr>.Instance.GetSkillTarget(this, post);
                else if (refSkillOrg != null && post != null && refSkillOrg.SelectConditions != post.SelectConditions)
                {
                    _target = Singleton<ObjectControlMgr>.Instance.GetSkillTarget(this, post);
                    if (post.CastTarget == CastTarget.ATK_EXP)
                        this.ai.attackTarget = _target; //攻击对象改变
                }
            }
        }

        // Compared in this order, so an id that equals more than one slot takes the first match;
        // anything unmatched counts as passive.
        AttackType skillAttackType;
        if (skillId == normalAttackId)
            skillAttackType = AttackType.AT_NORMAL;
        else if (skillId == activeSkillId)
            skillAttackType = AttackType.AT_ACTIVE;
        else if (skillId == extraActiveSkillId)
            skillAttackType = AttackType.AT_EXTRAACTIVE;
        else if (skillId == specAttackId)
            skillAttackType = AttackType.AT_ADDNORMAL;
        else
            skillAttackType = AttackType.AT_PASSIVE;

        // A skill that can't be cast ends the attack with an error log and no cast.
        if (!skillInfoMng.CanCast(skillId))
        {
            Debug.LogError("攻击被强制停止，可能会引起站着不动");
            return;
        }

        if (this.IsActiveSkill(skillId))
        {
            ShowActiveSkillEffect();
            this.activitySkillCount++;
            // The fight window starts the skills' cool-down on its caster's cast.
            Req.SendMsg(ReqType.CastSkill, sid);
        }

        skillInfoMng.CastSkill(skillId, _target, skillAttackType);
        skillInfoMng.CheckCount(CastConditions.COND_CAST_ALLNORMAL);
    }

    /// <summary>
    /// Arena casts use the arena camera setting for either side; outside the arena only the Attack
    /// group gets the normal camera change.
    /// </summary>
    void ShowActiveSkillEffect()
    {
        if (Singleton<DungeonMgr>.Instance.IsArena())
        {
            Send.SendMsg(SendType.ArenaSkillEffect, sid, PluginSingleton<GeneralDefine>.Instance.ArenaSkillCameraChange);
        }
        else if (this.fightGroupType == FightGroupType.Attack)
        {
            Send.SendMsg(SendType.ArenaSkillEffect, sid, PluginSingleton<GeneralDefine>.Instance.NormalSkillCameraChange);
        }
    }

    /// <summary>
    /// Both attacking and moving are barred while dead, controlled or continuing a cast; CanMove
    /// also checks imprisonment.
    /// </summary>
    public bool CanAttack()
    {
        return !IsDeath() && !inBeControlled && !inContinuedCast; //控制状态可能会影响连段
    }


    /// <summary>
    /// The current attack and defence values are base * (1 + percent), e.g. 200 with atkPer 0.5
    /// gives 300.
    /// </summary>
    public float CurAtk
    {
        get
        {
            return baseAtk * (1 + atkPer);
        }
    }

    public float CurDef
    {
        get
        {
            return baseDef * (1 + defPer);
        }
    }

    /// <summary>
    /// Setting the cap does not clamp the current energy; the message goes out unconditionally.
    /// </summary>
    public float MaxEnergy
    {
        get
        {
            return maxEnergy;
        }
        set
        {
            maxEnergy = value;
            Send.SendMsg(SendType.EnergyChange, sid, (float)curEnergy, (float)maxEnergy);
        }
    }

    /// <summary>
    /// Each change refreshes the base skill cooldown and sends 1/CurAtkSpeed - 1; e.g. atkSpeed
    /// 0.25 gives a factor of 0.8 and sends 0.25.
    /// </summary>
    public float AtkSpeed
    {
        get
        {
            return atkSpeed;
        }
        set
        {
            atkSpeed = value;
            skillInfoMng.RefreshBaseSkillCd();
            Send.SendMsg(SendType.OnAtkSpeedChange, sid, 1.0f / this.CurAtkSpeed - 1);
        }
    }

    public float AtkSpeedDown
    {
        get
        {
            return this.atkSpeedDown;
        }
        set
        {
            this.atkSpeedDown = value;
            skillInfoMng.RefreshBaseSkillCd();
            Send.SendMsg(SendType.OnAtkSpeedChange, sid, 1.0f / this.CurAtkSpeed - 1);
        }
    }

    /// <summary>
    /// The factor is 1 - s/(1+s), times 1 - AtkSpeedDown, then clamped to [MinAtkSpeedFactor,
    /// MaxAtkSpeedFactor]. E.g. s 0.25 and a slowdown of 0.2 give 0.8 * 0.8 = 0.64.
    /// </summary>
    public float CurAtkSpeed
    {
        get
        {
            float curAtkSpeed = (1 - AtkSpeed / (1 + AtkSpeed)) * (1 - AtkSpeedDown);
            curAtkSpeed = Mathf.Max(curAtkSpeed, PluginSingleton<GeneralDefine>.Instance.MinAtkSpeedFactor);
            curAtkSpeed = Mathf.Min(curAtkSpeed, PluginSingleton<GeneralDefine>.Instance.MaxAtkSpeedFactor);
            return curAtkSpeed;
        }
    }

    /// <summary>
    /// Each setter sends the combined CurSpeed.
    /// </summary>
    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
            Send.SendMsg(SendType.OnSpeedChange, sid, CurSpeed);
        }
    }

    public float SpeedPer
    {
        get
        {
            return this.speedPer;
        }
        set
        {
            this.speedPer = value;
            Send.SendMsg(SendType.OnSpeedChange, sid, CurSpeed);
        }
    }

    /// <summary>
    /// Truncated to int: speed 350 with speedPer 0.1 gives 385.
    /// </summary>
    public int CurSpeed
    {
        get
        {
            return (int)(speed * (1 + speedPer));
        }
    }

    /// <summary>
    /// Being controlled ends a continued cast. Clearing is refused while buffMgr still reports
    /// control, so ending one control effect keeps the object controlled while another is active.
    /// Every accepted write, even to the same value, stops the current cast and clears queued
    /// commands.
    /// </summary>
    public bool InBeControlled
    {
        get
        {
            return inBeControlled;
        }
        set
        {
            if (value == true && InContinuedCast)
            {
                InContinuedCast = false;
            }

            if (value == false)
            {//如果情况buff和状态，最外围用true
                if (this.buffMgr.IsCurBeControlled())
                    return;
            }

            inBeControlled = value;

            skillInfoMng.CastStop();

            commandMng.Clear();

            Send.SendMsg(SendType.ChangeBeControlled, sid, inBeControlled);
        }
    }

    public bool InContinuedCast
    {
        get
        {
            return inContinuedCast;
        }
        set
        {
            inContinuedCast = value;
        }
    }

    /// <summary>
    /// The knock-down, pull, knock-back, knock-fly, charm, fear, hypnosis and stop-anim setters
    /// store their own flag and then go through InBeControlled. Their false writes may therefore
    /// leave the control flag true.
    /// </summary>
    public bool InKnockDown
    {
        get
        {
            return inKnockDown;
        }
        set
        {
            inKnockDown = value;
            InBeControlled = value;
            Send.SendMsg(SendType.OnKnockDown, sid, value);
        }
    }

    public bool InPull
    {
        get
        {
            return inPull;
        }
        set
        {
            inPull = value;
            InBeControlled = value;
        }
    }

    public bool InKnockBack
    {
        get
        {
            return inKnockBack;
        }
        set
        {
            inKnockBack = value;
            InBeControlled = value;
        }
    }

    public bool InKnockFly
    {
        get
        {
            return this.inKnockFly;
        }
        set
        {
            this.inKnockFly = value;
            InBeControlled = value;
        }
    }

    /// <summary>
    /// Silence ends a continued cast; it interrupts the current cast only when that cast is the
    /// active or extra active skill, not its associated skill.
    /// </summary>
    public bool InSilence  //封印
    {
        get
        {
            return this.inSilence;
        }
        set
        {
            this.inSilence = value;
            Send.SendMsg(SendType.BeSilence, sid, value);
            if (inSilence)
            {
                if (this.InContinuedCast)
                {
                    this.InContinuedCast = false;
                }

                if(this.IsActiveSkill(skillInfoMng.castSkillId))
                {
                    skillInfoMng.CastStop();
                    commandMng.Clear();
                    Send.SendMsg(SendType.ChangeBeControlled, sid, inSilence);
                    Send.SendMsg(SendType.ShowSealText, sid);
                }
            }
        }
    }

    /// <summary>
    /// Sends ClickedDead on every write, before storing the flag.
    /// </summary>
    public bool InImprisonment  //禁止移动状态
    {
        get
        {
            return this.inImprisonment;
        }
        set
        {
            Send.SendMsg(SendType.ClickedDead, sid);

            this.inImprisonment = value;
        }
    }

    public bool InCharm     //魅惑
    {
        get
        {
            return this.inCharm;
        }
        set
        {
            this.inCharm = value;
            this.InBeControlled = value;
        }
    }

    public bool InTaunt     //嘲讽
    {
        get
        {
            return this.inTaunt;
        }
        set
        {
            this.inTaunt = value;
        }
    }

    public bool InFear      //恐惧，没转向，只会后退
    {
        get
        {
            return this.inFear;
        }
        set
        {

            this.inFear = value;
            this.InBeControlled = value;
        }
    }

    public bool InBlinding  //致盲，没转向，只会察觉范围
    {
        get
        {
            return this.inBlinding;
        }
        set
        {
            this.inBlinding = value;
        }
    }

    public bool InHypnosis      //催眠
    {
        get
        {
            return this.inHypnosis;
        }
        set
        {
            this.inHypnosis = value;
            this.InBeControlled = value;
        }
    }

    public bool InNoReplyEnergy      //无法回复能量
    {
        get
        {
            return this.inNoReplyEnergy;
        }
        set
        {
            this.inNoReplyEnergy = value;
        }
    }

    public bool InNoReplyHp   //无法回复hp
    {
        get
        {
            return this.inNoReplyHp;
        }
        set 
        {
            this.inNoReplyHp = value;
        }
    }
   

    public float DamageLinkPer
    {
        get
        {
            return this.damageLinkPer;
        }
        set
        {
            this.damageLinkPer = value;
        }
    }

    /// <summary>
    /// Every write is floored at GeneralDefine.MinDefensePer.
    /// </summary>
    public float DefensePer
    {
        get
        {
            return defensePer;
        }
        set
        {
            defensePer = value;
            defensePer = Mathf.Max(defensePer, PluginSingleton<GeneralDefine>.Instance.MinDefensePer);

        }
    }

    public bool InBeSealPassiveSkill
    {
        get
        {
            return inBeSealPassiveSkill;
        }
        set
        {
            inBeSealPassiveSkill = value;
        }
    }

    public bool InStopAllAnim
    {
        get
        {
            return inStopAllAnim;
        }
        set
        {
            inStopAllAnim = value;
            InBeControlled = value;
        }
    }

    /// <summary>
    /// Same checks as CanAttack, plus imprisonment.
    /// </summary>
    public bool CanMove()
    {
        return !IsDeath() && !inBeControlled && !inImprisonment && !inContinuedCast;
    }

    /// <summary>
    /// Returns the named live attribute; unknown types log an error and return 0. The life
    /// proportion divides by MaxHP, so a MaxHP of 0 gives a non-finite float.
    /// </summary>
    public float GetAttributeValue(AttributeType _type)
    {
        switch (_type)
        {
            case AttributeType.MaxHp:
                return this.MaxHP;
            case AttributeType.CurHp:
                return this.CurHP;
            case AttributeType.CurLifeProportion:
                return this.CurHP / this.MaxHP;
            case AttributeType.CurRage:
                return this.CurEnergy;
            case AttributeType.CurAtk:
                return this.CurAtk;
            case AttributeType.CurDef:
                return this.CurDef;
            default:
                Debug.LogError("尚未定义的类型：" + _type);
                return 0;
        }

    }

    /// <summary>
    /// Also true for associated and extra skills recorded in activeLinkSkillId, unlike
    /// IsActiveSkill.
    /// </summary>
    public bool IsCastActiveSkill(int castSkillId)  //只有正在放着主动技能
    {
        if (castSkillId == this.activeSkillId)
            return true;

        if (this.activeLinkSkillId.ContainsKey(castSkillId))
            return true;

        return false;
    }

    /// <summary>
    /// Matches only the card's active skill or a non-zero extra active skill, not their associated
    /// skills.
    /// </summary>
    public bool IsActiveSkill(int skillId)
    {
        if (activeSkillId == skillId)
            return true;

        if (extraActiveSkillId == skillId && skillId != 0)
            return true;

        return false;
    }

}
