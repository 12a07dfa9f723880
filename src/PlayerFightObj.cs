/*
 * Builds a player-side combatant whose stats come from a CardInfo plus summed team bonuses. The
 * main Init stores the card and side first. Before base.Init runs, it collects own-team, friend,
 * guild, hallow and card bonuses into two dictionaries keyed by BuffType: fixed amounts, and rates
 * in ten-thousandths. InitFightProp adds these to the card stats chosen by teamType, which
 * GetTeamType derives from the current dungeon. The skill overrides and InitBreakSkill fill
 * parallel lists of skill ids and levels. The three-argument Init sets no CardInfo, so the
 * card-based steps fall back to base behaviour or do nothing.
 */
using System.Collections.Generic;
using System;
using fogs.proto.config;
using UnityEngine;
using fogs.proto.msg;

public class PlayerFightObj : BaseFightObj
{
    public CardInfo cardInfo;
    public TeamType teamType;
    public int teamIndex;
    public string CreatPosName;
    private bool isLeader;// 是否为队长
    public int standIndex;
    public int teamSkillId;  //队伍技能
    private int teamSkillLv;
    /// <summary>
    /// Summed fixed buff amounts per BuffType. Every path that adds a key here also adds it to
    /// teamSkillRate, and InitOther and TeamSkillDesc index teamSkillRate with keys found here, so
    /// both dictionaries must keep the same keys.
    /// </summary>
    private Dictionary<BuffType, int> teamSkillFixed = new Dictionary<BuffType, int>();
    /// <summary>
    /// Summed rates per BuffType in ten-thousandths; GetTeamSkillRate turns 1500 into 0.15.
    /// </summary>
    private Dictionary<BuffType, int> teamSkillRate = new Dictionary<BuffType, int>();

    public bool IsLeader { get { return isLeader; } }

    public void InitFightType(FightGroupType _fightType)
    {
        this.fightGroupType = _fightType;
    }

    /// <summary>
    /// cardInfo and fightGroupType are set before the team, guild and hallow steps because those
    /// steps read the card data and the side. All bonus dictionaries are complete before base.Init,
    /// and cardInfo must not be null since InitOther and the card ID read use it directly.
    /// </summary>
    public void Init(int _sid, FightGroupType _fightType, CardInfo _cardInfo, int _teamIndex, bool _isLeader, int _standIndex,
        int _teamSkillId, int _teamSkillLv, RefGuildBuildingLevel _guildLevel = null)
    {
        this.cardInfo = _cardInfo;
        this.teamSkillId = _teamSkillId;
        this.teamSkillLv = _teamSkillLv;
        this.fightGroupType = _fightType;
        InitTeamSkill();
        InitOther();
        InitGuildSkill(_guildLevel);
        InitHallowSkill();
        base.Init(_sid, _cardInfo.cardData.ID);
        this.teamIndex = _teamIndex;
        this.isLeader = _isLeader;
        this.standIndex = _standIndex;
        this.group = fogs.proto.msg.TargetGroup.TargetGroup_Enemy;
    }

    // 猎命卡演练用
    public void Init(int _sid, int _cardId, int _teamIndex)
    {
        // Leaves cardInfo unset and the bonus dictionaries untouched; team index 0 becomes leader.
        base.Init(_sid, _cardId);
        this.teamIndex = _teamIndex;
        this.isLeader = (teamIndex == 0);
        this.group = TargetGroup.TargetGroup_Enemy;
    }

    protected override void InitAI()
    {
        ai = new PlayerAI(this);
    }

    protected override void InitFightProp()
    {
        base.InitFightProp();
        // Without a card, only the base properties apply.
        if (cardInfo == null)
            return;

        // teamType must be resolved before any CardInfo getter below, since each getter picks the
        // card's numbers for that team type.
        GetTeamType();

        this.level = cardInfo.level;
        // Flat stats are the card value for teamType plus the summed fixed team bonus, while the
        // percentage fields come from the team rates.
        this.baseAtk = cardInfo.GetCardAtk(teamType) + GetTeamSkillFix(BuffType.PhysicalAttack);
        this.atkPer = GetTeamSkillRate(BuffType.PhysicalAttack) + GetTeamSkillRate(BuffType.AllAttributesAttack);
        this.baseDef = cardInfo.GetCardDef(teamType) + GetTeamSkillFix(BuffType.PhysicalDefense);
        this.defPer = GetTeamSkillRate(BuffType.PhysicalDefense);
        this.baseMaxHP = cardInfo.GetCardHp(teamType) + GetTeamSkillFix(BuffType.Life);
        this.maxHpPer = GetTeamSkillRate(BuffType.Life) + GetTeamSkillRate(BuffType.AllAttributesLife);
        // For example, baseMaxHP 1000 with a Life rate of 1000 and an AllAttributesLife rate of
        // 500 gives 1000 * (1 + 0.15) = 1150. The fighter starts at full HP.
        this.maxHP = this.baseMaxHP * (1 + maxHpPer);
        this.curHP = maxHP;
        this.critLevel = cardInfo.GetAdditionCritLevel(teamType) + GetTeamSkillFix(BuffType.Crit);
        // Card totals are in ten-thousandths, so 2500 becomes 0.25 before the team rate is added.
        this.critRate = cardInfo.GetTotalCrit(teamType) / 10000f + GetTeamSkillRate(BuffType.Crit);
        this.critResistLevel = cardInfo.GetAdditionTenacityLevel(teamType) + GetTeamSkillFix(BuffType.Tenacity);
        this.critResistRate = cardInfo.GetTotalTenacity(teamType) / 10000f + GetTeamSkillRate(BuffType.Tenacity);
        this.doDgeLevel = cardInfo.GetAdditionDodgeLevel(teamType) + GetTeamSkillFix(BuffType.Dodge);
        this.doDge = cardInfo.GetTotalDodge(teamType) / 10000f + GetTeamSkillRate(BuffType.Dodge);
        this.percisionLevel = cardInfo.GetAdditionHitLevel(teamType) + GetTeamSkillFix(BuffType.AccurateHurting);
        this.percision = cardInfo.GetTotalHit(teamType) / 10000f + GetTeamSkillRate(BuffType.AccurateHurting);
        this.parryLevel = cardInfo.GetAdditionParryLevel(teamType) + GetTeamSkillFix(BuffType.Parry);
        this.parry = cardInfo.GetTotalParry(teamType) / 10000f + GetTeamSkillRate(BuffType.Parry);
        this.breakParryLevel = cardInfo.GetAdditionPenetrateLevel(teamType) + GetTeamSkillFix(BuffType.BreakParry);
        this.breakParry = cardInfo.GetTotalPenetrate(teamType) / 10000f + GetTeamSkillRate(BuffType.BreakParry);

        // Unlike the assignments above, these use += and so add onto whatever the field already
        // holds; they do not depend on teamType.
        this.critDamage += cardInfo.GetTotalCritDamage() / 10000f;
        this.atkSpeed += cardInfo.GetTotalAtkSpeed() / 10000f;
        this.hpLeechPer += cardInfo.GetTotalHpLeech() / 10000f;

        this.damagePer += GetTeamSkillRate(BuffType.DamageBonus);
        this.DefensePer += GetTeamSkillRate(BuffType.DefenseBonus);
        // Final damage and final defense are assigned, not added, from the card for teamType.
        this.finalDamage = cardInfo.GetFinalDamage(teamType);
        this.finalDefense = cardInfo.GetFinalDefense(teamType);
        //卡牌突破相关属性
        this.healPer += cardInfo.GetBreakInfoAddition(BuffType.HealSub) / 10000f;
        // The healed percentage also takes the team HealedSub rate, which InitOther can fill from
        // guardian additions.
        this.healedPer += cardInfo.GetBreakInfoAddition(BuffType.HealedSub) / 10000f + GetTeamSkillRate(BuffType.HealedSub);
        this.critDamageDefense += cardInfo.GetBreakInfoAddition(BuffType.CritDamage) / 10000f;
        //人物类型增益
        this.longDmgPer = this.longDmgPer + cardInfo.GetBreakInfoAddition(BuffType.LongDmgPer) / 10000f;
        this.longDefPer = this.longDefPer + cardInfo.GetBreakInfoAddition(BuffType.LongDefPer) / 10000f;
        this.shortDmgPer = this.shortDmgPer + cardInfo.GetBreakInfoAddition(BuffType.ShortDmgPer) / 10000f;
        this.shortDefPer = this.shortDefPer + cardInfo.GetBreakInfoAddition(BuffType.ShortDefPer) / 10000f;
        this.maleDmgPer = this.maleDmgPer + cardInfo.GetBreakInfoAddition(BuffType.MaleDmgPer) / 10000f;
        this.maleDefPer = this.maleDefPer + cardInfo.GetBreakInfoAddition(BuffType.MaleDefPer) / 10000f;
        this.femaleDmgPer = this.femaleDmgPer + cardInfo.GetBreakInfoAddition(BuffType.FemaleDmgPer) / 10000f;
        this.femaleDefPer = this.femaleDefPer + cardInfo.GetBreakInfoAddition(BuffType.FemaleDefPer) / 10000f;
        this.supportDmgPer = this.supportDmgPer + cardInfo.GetBreakInfoAddition(BuffType.SupportDmgPer) / 10000f;
        this.supportDefPer = this.supportDefPer + cardInfo.GetBreakInfoAddition(BuffType.SupportDefPer) / 10000f;
        this.atkDmgPer = this.atkDmgPer + cardInfo.GetBreakInfoAddition(BuffType.AtkDmgPer) / 10000f;
        this.atkDefPer = this.atkDefPer + cardInfo.GetBreakInfoAddition(BuffType.AtkDefPer) / 10000f;
        this.defDmgPer = this.defDmgPer + cardInfo.GetBreakInfoAddition(BuffType.DefDmgPer) / 10000f;
        this.defDefPer = this.defDefPer + cardInfo.GetBreakInfoAddition(BuffType.DefDefPer) / 10000f;
        //技能类型增益
        this.activeSkillDmgPer = this.activeSkillDmgPer + cardInfo.GetBreakInfoAddition(BuffType.ActiveSkillDmgPer) / 10000f;
        this.activeSkillDefPer = this.activeSkillDefPer + cardInfo.GetBreakInfoAddition(BuffType.ActiveSkillDefPer) / 10000f;
        // The normal-skill fields read the PassiveSkill buff types.
        this.normalSkillDmgPer = this.normalSkillDmgPer + cardInfo.GetBreakInfoAddition(BuffType.PassiveSkillDmgPer) / 10000f;
        this.normalSkillDefPer = this.normalSkillDefPer + cardInfo.GetBreakInfoAddition(BuffType.PassiveSkillDefPer) / 10000f;
        this.easternDmgPer = this.easternDmgPer + cardInfo.GetBreakInfoAddition(BuffType.EasternDmgPer) / 10000f;
        this.easternDefPer = this.easternDefPer + cardInfo.GetBreakInfoAddition(BuffType.EasternDefPer) / 10000f;
        this.westernDmgPer = this.westernDmgPer + cardInfo.GetBreakInfoAddition(BuffType.WesternDmgPer) / 10000f;
        this.westernDefPer = this.westernDefPer + cardInfo.GetBreakInfoAddition(BuffType.WesternDefPer) / 10000f;
        this.kingdomsDmgPer = this.kingdomsDmgPer + cardInfo.GetBreakInfoAddition(BuffType.KingdomsDmgPer) / 10000f;
        this.kingdomsDefPer = this.kingdomsDefPer + cardInfo.GetBreakInfoAddition(BuffType.KingdomsDefPer) / 10000f;
        this.blizzardDmgPer = this.blizzardDmgPer + cardInfo.GetBreakInfoAddition(BuffType.BlizzardDmgPer) / 10000f;
        this.blizzardDefPer = this.blizzardDefPer + cardInfo.GetBreakInfoAddition(BuffType.BlizzardDefPer) / 10000f;
    }

    /// <summary>
    /// This method is virtual. With no current dungeon, teamType keeps whatever value it already
    /// had.
    /// </summary>
    protected virtual void GetTeamType()
    {
        if (DungeonMgr.Instance.CurDungeon != null)
        {
            switch (DungeonMgr.Instance.CurDungeon.dungeonType)
            {
                case DungeonType.EndlessTower:
                    teamType = TeamType.EndlessTeam;
                    break;
                case DungeonType.Arena:
                case DungeonType.MeleeArena:
                case DungeonType.CompetitionArena:
                case DungeonType.LADDER_ARENA:
                case DungeonType.Tournaments:
                    teamType = TeamType.Arena;
                    break;
                case DungeonType.RiskArena:
                    teamType = TeamType.ChouseBarrier;
                    break;
                case DungeonType.HONOR_ARENA:
                    // Honor arena attackers use their own team; defenders use the ordinary arena
                    // team.
                    if (fightGroupType == FightGroupType.Attack)
                        teamType = TeamType.HonorAttackTeam;
                    else
                        teamType = TeamType.Arena;
                    break;
                case DungeonType.Guild:
                case DungeonType.GuildBoss:
                    teamType = TeamType.GuildTeam;
                    break;
                case DungeonType.DoubleElevenArenaPoints:
                    // The attacker's team type is offset by fight round, so round 1 gives
                    // LadderArena1 and round 2 the next enum value. The ladder team types must
                    // therefore be consecutive in the enum.
                    if (fightGroupType == FightGroupType.Attack)
                        teamType = (TeamType)((int)TeamType.LadderArena1 + (Singleton<ArenaCombatMgr>.Instance.fightRound - 1)); //双11 积分上阵的人
                    else
                        teamType = TeamType.Arena; // 对手用平时竞技场的
                    break;
                // Every other dungeon type uses the normal team.
                default:
                    teamType = TeamType.Normal;
                    break;
            }
        }
    }

    /// <summary>
    /// Equip suit energy goes through AddEnergy, while signet energy is added straight to
    /// CurEnergy; nothing happens without a card.
    /// </summary>
    public void AddSuitEnergy()
    {
        if (cardInfo == null)
            return;
        AddEnergy(cardInfo.GetEquipSuitAddition(BuffType.Energy));
        CurEnergy += cardInfo.GetSignetAddition(BuffType.Energy);
    }

    /// <summary>
    /// Collects extra skills into two parallel lists, one level per id at the same index, and
    /// registers them all in one call at the end.
    /// </summary>
    public void InitBreakSkill()
    {
        if (cardInfo == null)
            return;

        List<int> breakActiveSKillList = cardInfo.GetActiveExtraSkill();
        List<int> breakLevelList = new List<int>();
        // Active extra skills use the card's active skill level and are also marked in
        // activeLinkSkillId.
        for (int i = 0; i < breakActiveSKillList.Count; i++)
        {
            breakLevelList.Add(cardInfo.activeSkillLv);
            this.activeLinkSkillId.Add(breakActiveSKillList[i], true);
        }

        List<int> breakLeaderSkillList = cardInfo.GetLeaderExtraSkill();
        // Leader extra skills join at level 1.
        for (int i = 0; i < breakLeaderSkillList.Count; i++)
        {
            breakActiveSKillList.Add(breakLeaderSkillList[i]);
            breakLevelList.Add(1);
        }
        List<CardBreakInfo> breakInfoBuffSkillList = cardInfo.GetBreakInfoNewSkills();
        for (int i = 0; i < breakInfoBuffSkillList.Count; i++)
        {
            CardBreakInfo cardBreakInfo = breakInfoBuffSkillList[i];
            // Null break entries are skipped; the others use their proValue as the skill level.
            if (cardBreakInfo == null)
            {
                continue;
            }
            breakActiveSKillList.Add(cardBreakInfo.refSkill.SkillId);
            breakLevelList.Add(cardBreakInfo.proValue);
        }
        // Star passive skills join at level 1 when present.
        if (cardInfo.starLangInfo != null && cardInfo.starLangInfo.passiveSkillList.Count != 0)
        {
            for (int i=0;i< cardInfo.starLangInfo.passiveSkillList.Count;i++)
            {
                int key = cardInfo.starLangInfo.passiveSkillList[i];
                breakActiveSKillList.Add(key);
                breakLevelList.Add(1);
            }
        }

        List<int> hallowSKillList = new List<int>();
        List<int> hallowSKillLevelList = new List<int>();
        // Attackers take hallow skills from their card, and any other side takes the defender
        // lists from ArenaCombatMgr. Ids and levels are read at the same index, so the level list
        // must be at least as long, and ids with no table row are skipped.
        if (fightGroupType == FightGroupType.Attack)
        {
            hallowSKillList = cardInfo.GetHallowExtraSkill();
            hallowSKillLevelList = cardInfo.GetHallowExtraSkillLevel();
        }
        else
        {
            hallowSKillList = Singleton<ArenaCombatMgr>.Instance.defenderHallowskillIds;
            hallowSKillLevelList = Singleton<ArenaCombatMgr>.Instance.defenderHallowskillLevels;
        }
        for (int i = 0; i < hallowSKillList.Count; i++)
        {
            RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(hallowSKillList[i]);
            if (skillInfo == null)
                continue;

            if (skillInfo.CastConditions != CastConditions.GuardianTeamPassive)//判断是否为卡牌无关护体技能，这里去掉卡牌无关被动 不需要重复添加
            {
                breakActiveSKillList.Add(hallowSKillList[i]);
                breakLevelList.Add(hallowSKillLevelList[i]);
            }
        }
        //守护兽特殊之勇士竞技特殊处理，规则中加入，部分守护兽战斗力越高，负面状态的技能越强，主动技能和被动技能都包含
        if (Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.HeroCopy || Singleton<DungeonMgr>.Instance.IsArena())
        {
            // Only the leader adds guardian passives. A skill flagged true is kept only when this
            // side's power is at least the opponent's: 9000 against 10000 skips it, while 10000
            // against 10000 keeps it. Unflagged skills are always added.
            if (this.isLeader)
            {
                Dictionary<int, bool> _skillIds = new Dictionary<int, bool>();
                int _curArenaTeamPower = 0;
                int _cmpTeamPower = 0;

                if (fightGroupType == FightGroupType.Attack)
                {
                    _skillIds = Singleton<ArenaCombatMgr>.Instance.AttackerPassiveSkillList();
                    _curArenaTeamPower = Singleton<ArenaCombatMgr>.Instance.attackTeam.GetTeamPower();
                    _cmpTeamPower = Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetTeamPower();
                }
                else if (fightGroupType == FightGroupType.Defend)
                {
                    _skillIds = Singleton<ArenaCombatMgr>.Instance.DefenderPassiveSkillList();
                    _curArenaTeamPower = Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetTeamPower();
                    _cmpTeamPower = Singleton<ArenaCombatMgr>.Instance.attackTeam.GetTeamPower();
                }
                else
                {
                    // An unknown side logs this error and leaves the skill dictionary empty, so
                    // nothing is added.
                    Debug.LogError("未识别的阵营类型，无法添加守护兽的技能。" + fightGroupType);
                }
                foreach (KeyValuePair<int, bool> item in _skillIds)
                {
                    if (item.Value == true)
                    {
                        if (_curArenaTeamPower < _cmpTeamPower)
                            continue;
                    }
                    breakActiveSKillList.Add(item.Key);
                    breakLevelList.Add(1);
                }
            }
        }

        // Red-up extra skills that resolve to table data are added at level 1, each followed by
        // its associated skill when one is set.
        List<int> conditionActiveSkill = cardInfo.GetRedUpExtraSkill();
        for (int i = 0; i < conditionActiveSkill.Count; i++)
        {
            RefSkillInfo _skillInfo = RefSkillInfo.GetRefSkillInfo(conditionActiveSkill[i]);
            if (_skillInfo != null)
            {
                breakActiveSKillList.Add(_skillInfo.SkillId);
                breakLevelList.Add(1);
                if (_skillInfo.AssociatedSkillId != 0)
                {
                    breakActiveSKillList.Add(_skillInfo.AssociatedSkillId);
                    breakLevelList.Add(1);
                }
            }
        }

        // Every branch above adds one level per id, so the two lists passed here have equal
        // length.
        skillInfoMng.AddSkillList(breakActiveSKillList, breakLevelList, false);
    }

    /// <summary>
    /// 初始化队伍技能
    /// </summary>
    private void InitTeamSkill()
    {
        // Both dictionaries are cleared so that a repeated Init starts from zero before the own
        // and friend team skills are summed.
        teamSkillFixed.Clear();
        teamSkillRate.Clear();

        AddOneTeamSkill(this.teamSkillId, this.teamSkillLv);
        // The friend's team skill for this side is added at the default level 1; an id of 0 adds
        // nothing.
        AddOneTeamSkill(ObjectControlMgr.Instance.GetFriendTeamSkillId(fightGroupType));
    }

    private void InitOther()
    {
        // Folds the card's own damage and defense percentages into the team rates. When the key is
        // new it also adds a zero fixed entry, so both dictionaries keep the same keys.
        if (cardInfo.GetCardDamagePer() != 0)
        {
            if (teamSkillFixed.ContainsKey(BuffType.DamageBonus))
            {
                teamSkillFixed[BuffType.DamageBonus] = teamSkillFixed[BuffType.DamageBonus];
                teamSkillRate[BuffType.DamageBonus] = teamSkillRate[BuffType.DamageBonus] + cardInfo.GetCardDamagePer();
            }
            else
            {
                teamSkillFixed.Add(BuffType.DamageBonus, 0);
                teamSkillRate.Add(BuffType.DamageBonus, cardInfo.GetCardDamagePer());
            }
        }

        if (cardInfo.GetCardDefensePer() != 0)
        {
            if (teamSkillFixed.ContainsKey(BuffType.DefenseBonus))
            {
                teamSkillFixed[BuffType.DefenseBonus] = teamSkillFixed[BuffType.DefenseBonus];
                teamSkillRate[BuffType.DefenseBonus] = teamSkillRate[BuffType.DefenseBonus] + cardInfo.GetCardDefensePer();
            }
            else
            {
                teamSkillFixed.Add(BuffType.DefenseBonus, 0);
                teamSkillRate.Add(BuffType.DefenseBonus, cardInfo.GetCardDefensePer());
            }
        }

        // Only these six buff types take guardian additions in PvP-buff dungeons.
        BuffType[] buffs = new BuffType[] { BuffType.AllAttributesLife, BuffType.AllAttributesAttack, BuffType.Crit, BuffType.DamageBonus, BuffType.DefenseBonus, BuffType.HealedSub };
        GetTeamType();
        // 破灭英雄和黑色之花的拥有的类型加成
        if (Singleton<DungeonMgr>.Instance.IsUsePvpBuff())//破灭，黑色之花防守方属性技能是取的
        {
            for (int i = 0; i < buffs.Length; i++)
            {
                BuffType buff = buffs[i];
                int cardAddition = 0;//添加当前的  buffType
                // The guardian and team used depend on this fighter's side. The addition goes onto
                // the rate, so a rate of 500 plus an addition of 300 gives 800.
                if (fightGroupType == FightGroupType.Attack)
                {
                    cardAddition = Singleton<ArenaCombatMgr>.Instance.attackTeam.GetGuardianAddition(Singleton<ArenaCombatMgr>.Instance.attackGuardian, buff, cardInfo.sId);
                }
                else
                {
                    cardAddition = Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetGuardianAddition(Singleton<ArenaCombatMgr>.Instance.defenderGuardian, buff, cardInfo.sId);
                }

                if (cardAddition != 0)
                {
                    if (teamSkillFixed.ContainsKey(buff))
                    {
                        teamSkillFixed[buff] = teamSkillFixed[buff];
                        teamSkillRate[buff] += cardAddition;
                    }
                    else
                    {
                        teamSkillFixed.Add(buff, 0);
                        teamSkillRate.Add(buff, cardAddition);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化公会技能
    /// </summary>
    /// <param name="_refGuildBuildingLevel"></param>
    public void InitGuildSkill(RefGuildBuildingLevel _refGuildBuildingLevel = null)
    {
        if (cardInfo == null)
            return;

        RefGuildBuildingLevel _refBuildingLevel = null;

        // PvP-buff dungeons use the building level passed in, which defaults to null and then adds
        // nothing; elsewhere the guild donation manager supplies it.
        if (Singleton<DungeonMgr>.Instance.IsUsePvpBuff())
        {
            _refBuildingLevel = _refGuildBuildingLevel;
        }
        else
        {
            _refBuildingLevel = PluginSingleton<GuildDonateMgr>.Instance.GetPVEAdditionSkillID();
        }

        if (_refBuildingLevel == null)
            return;

        // The guild skill is summed like a team skill, so only TeamPassive buffs whose filters
        // match the card count.
        AddOneTeamSkill(_refBuildingLevel.SkillID, _refBuildingLevel.BuffLevel);
    }

    /// <summary>
    /// 初始化神器技能
    /// </summary>
    public void InitHallowSkill()
    {
        // Attackers read the hallow manager's lists, and other sides read the defender lists from
        // ArenaCombatMgr. Only TeamPassiveEx skills reach the bonuses.
        if (fightGroupType == FightGroupType.Attack)
        {
            // Loops to the shorter of the two lists, so entries without a pair are skipped.
            int skillCount = Mathf.Min(PluginSingleton<HallowMgr>.Instance.skillIds.Count, PluginSingleton<HallowMgr>.Instance.skillLevels.Count);
            for (int i = 0; i < skillCount; i++)
            {
                AddOneHallowSkill(PluginSingleton<HallowMgr>.Instance.skillIds[i], PluginSingleton<HallowMgr>.Instance.skillLevels[i]);
            }
        }
        else
        {
            int skillCount = Mathf.Min(Singleton<ArenaCombatMgr>.Instance.defenderHallowskillIds.Count, Singleton<ArenaCombatMgr>.Instance.defenderHallowskillLevels.Count);
            for (int i = 0; i < skillCount; i++)
            {
                AddOneHallowSkill(Singleton<ArenaCombatMgr>.Instance.defenderHallowskillIds[i], Singleton<ArenaCombatMgr>.Instance.defenderHallowskillLevels[i]);
            }
        }
    }

    /// <summary>
    /// Adds a team skill and its associated skill to the bonus dictionaries when they are
    /// TeamPassive and the card matches the main skill's element and camp filters. An id of 0 or a
    /// missing table row adds nothing.
    /// </summary>
    private void AddOneTeamSkill(int _teamSkillId, int skillLv = 1)
    {
        if (_teamSkillId == 0)
            return;
        RefSkillInfo _skillInfo = RefSkillInfo.GetRefSkillInfo(_teamSkillId);
        if (_skillInfo == null)
            return;
        // AtkCheckType and AtkCheckParam name enum members. A null or empty name gives value 0,
        // and a name not in the enum makes Enum.Parse throw.
        ElementType _elementType = string.IsNullOrEmpty(_skillInfo.AtkCheckType) ? 0 : (ElementType)Enum.Parse(typeof(ElementType), _skillInfo.AtkCheckType);
        CampType _campType = string.IsNullOrEmpty(_skillInfo.AtkCheckParam) ? 0 : (CampType)Enum.Parse(typeof(CampType), _skillInfo.AtkCheckParam);
        if (_skillInfo.CastConditions == CastConditions.TeamPassive && cardInfo.cardData.IsElement(_elementType) && cardInfo.cardData.IsCampType(_campType))
        {
            AddTeamSkillValue(_skillInfo, skillLv);
        }

        // The associated skill is checked against the main skill's element and camp, not its own,
        // and uses the same level.
        RefSkillInfo _asSkill = RefSkillInfo.GetRefSkillInfo(_skillInfo.AssociatedSkillId);
        if (_asSkill == null)
            return;
        if (_asSkill.CastConditions == CastConditions.TeamPassive && cardInfo.cardData.IsElement(_elementType) && cardInfo.cardData.IsCampType(_campType))
        {
            AddTeamSkillValue(_asSkill, skillLv);
        }
    }

    /// <summary>
    /// Works like AddOneTeamSkill, but only TeamPassiveEx skills count. The filters are parsed only
    /// when the main skill is TeamPassiveEx; otherwise they stay 0, and only the associated skill
    /// can still apply.
    /// </summary>
    private void AddOneHallowSkill(int _skillId, int skillLv = 1)
    {
        if (_skillId == 0)
            return;
        RefSkillInfo _skillInfo = RefSkillInfo.GetRefSkillInfo(_skillId);
        if (_skillInfo == null)
            return;

        ElementType _elementType = 0;
        CampType _campType = 0;

        if (_skillInfo.CastConditions == CastConditions.TeamPassiveEx)
        {
            _elementType = string.IsNullOrEmpty(_skillInfo.AtkCheckType) ? 0 : (ElementType)Enum.Parse(typeof(ElementType), _skillInfo.AtkCheckType);
            _campType = string.IsNullOrEmpty(_skillInfo.AtkCheckParam) ? 0 : (CampType)Enum.Parse(typeof(CampType), _skillInfo.AtkCheckParam);
        }

        if (_skillInfo.CastConditions == CastConditions.TeamPassiveEx && cardInfo.cardData.IsElement(_elementType) &&
            cardInfo.cardData.IsCampType(_campType))
        {
            AddTeamSkillValue(_skillInfo, skillLv);
        }

        RefSkillInfo _asSkill = RefSkillInfo.GetRefSkillInfo(_skillInfo.AssociatedSkillId);
        if (_asSkill == null)
            return;

        if (_asSkill.CastConditions == CastConditions.TeamPassiveEx && cardInfo.cardData.IsElement(_elementType) &&
            cardInfo.cardData.IsCampType(_campType))
        {
            AddTeamSkillValue(_asSkill, skillLv);
        }
    }

    /// <summary>
    /// Sums each buff's fixed value and proportion at the given level, so a BuffType given by
    /// several skills adds up: two buffs each giving Crit 500 make a rate of 1000, read as 0.1.
    /// Buff ids with no table row are skipped.
    /// </summary>
    private void AddTeamSkillValue(RefSkillInfo refskill, int skillLv = 1)
    {
        for (int buffIndex = 0; buffIndex < refskill.BuffIdList.Count; ++buffIndex)
        {
            RefBuffInfo refBuff = RefBuffInfo.GetRefBuffInfo(refskill.BuffIdList[buffIndex]);
            if (refBuff == null)
                continue;
            if (teamSkillFixed.ContainsKey(refBuff.BuffType))
            {
                teamSkillFixed[refBuff.BuffType] += refBuff.GetFixedValue(skillLv);
                teamSkillRate[refBuff.BuffType] += refBuff.GetProportion(skillLv);
            }
            else
            {
                teamSkillFixed.Add(refBuff.BuffType, refBuff.GetFixedValue(skillLv));
                teamSkillRate.Add(refBuff.BuffType, refBuff.GetProportion(skillLv));
            }
        }
    }

    /// <summary>
    /// Returns the summed fixed amount unscaled, or 0 when no skill gave this type.
    /// </summary>
    private float GetTeamSkillFix(BuffType _type)
    {
        if (teamSkillFixed.ContainsKey(_type))
            return teamSkillFixed[_type];
        return 0;
    }

    private float GetTeamSkillRate(BuffType _type)
    {
        if (teamSkillRate.ContainsKey(_type))
            return teamSkillRate[_type] / 10000f;
        return 0;
    }

    protected override void InitActivitySkill()
    {
        if (this.cardInfo == null)
        {
            base.InitActivitySkill();//忽略
            return;
        }
        // The active skill and its associated skill are added at the card's active level and
        // marked in activeLinkSkillId; an id of 0 adds nothing.
        if (activeSkillId != 0)
        {
            this.skillIdList.Add(activeSkillId);
            activeLinkSkillId.Add(activeSkillId, true);
            this.skillLvList.Add(cardInfo.activeSkillLv);

            RefSkillInfo _skillInfo = RefSkillInfo.GetRefSkillInfo(activeSkillId);
            if (_skillInfo != null && _skillInfo.AssociatedSkillId != 0)
            {
                this.skillIdList.Add(_skillInfo.AssociatedSkillId);
                activeLinkSkillId.Add(_skillInfo.AssociatedSkillId, true);
                this.skillLvList.Add(cardInfo.activeSkillLv);
            }
        }
    }

    protected override void InitPassiveSkill()
    {
        if (cardInfo == null)
        {
            base.InitPassiveSkill(); //忽略
            return;
        }

        //添加队伍技能
        if (this.teamSkillId != 0)
        {
            // The team skill goes first in the lists, at the team skill level.
            this.skillIdList.Add(teamSkillId);
            this.skillLvList.Add(this.teamSkillLv);
        }

        int passiveSkillCount = cardInfo.GetPassiveSkillCount();

        // Caps the count at the number of passive ids in the card table, so the loop never indexes
        // past PassiveSkillID.
        passiveSkillCount = Mathf.Min(new int[] { passiveSkillCount, cardInfo.cardData.PassiveSkillID.Count, cardInfo.GetPassiveSkillCount() });
        for (int i = 0; i < passiveSkillCount; i++)
        {
            RefSkillInfo _refSkill = RefSkillInfo.GetRefSkillInfo(cardInfo.cardData.PassiveSkillID[i]);
            if (_refSkill != null)
            {
                // The first passive slot sets specAttackId when its row exists.
                if (i == 0)
                    specAttackId = _refSkill.SkillId; // 被动1是

                // skillIdList and skillLvList are parallel, so each id added is paired with a
                // level at the same index; a missing row adds neither.
                this.skillIdList.Add(_refSkill.SkillId);
                this.skillLvList.Add(cardInfo.GetSkillRealLevel(i));

                if (_refSkill.AssociatedSkillId != 0)
                {
                    this.skillIdList.Add(_refSkill.AssociatedSkillId);
                    this.skillLvList.Add(cardInfo.GetSkillRealLevel(i));
                }

                if (_refSkill.SettleType == SettleType.ExtraSkillDamage)
                {
                    // ExtraParameter holds skill ids separated by ';', so "1001;1002" adds two
                    // linked skills. An entry that is not an integer makes int.Parse throw.
                    string[] values = _refSkill.ExtraParameter.Split(new char[] { ';' });
                    for (int m = 0; m < values.Length; m++)
                    {
                        int linkSkill = int.Parse(values[m]);
                        this.skillIdList.Add(linkSkill);
                        // A linked skill takes its passive's level.
                        this.skillLvList.Add(cardInfo.GetSkillRealLevel(i));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the flag and sends ChangeToLeader with this fighter's sid and card id; CancelLeader
    /// does the reverse with CancelLeader.
    /// </summary>
    public void SetLeader()
    {
        isLeader = true;
        Send.SendMsg(SendType.ChangeToLeader, new object[] { this.sid, this.cardId });
    }

    public void CancelLeader()
    {
        isLeader = false;
        Send.SendMsg(SendType.CancelLeader, new object[] { this.sid, this.cardId });
    }

    /// <summary>
    /// Requires cardInfo to be set, as the main Init does.
    /// </summary>
    public long GetCardSid()
    {
        return cardInfo.sId;
    }

    /// <summary>
    /// 队伍技能单独出来显示
    /// </summary>
    public string TeamSkillDesc()
    {
        if (teamSkillFixed.Count == 0 && teamSkillRate.Count == 0)
            return string.Empty;
        string str = string.Empty;
        foreach (KeyValuePair<BuffType, int> item in teamSkillFixed)
        {
            BuffType _type = item.Key;
            int _lv = item.Value;
            // The rate in ten-thousandths becomes a percent, and the fixed amount is divided by
            // the fighter's level. A rate of 1500 with fixed 20 at level 40 gives 15 + 0.5 and
            // appends "+15.5%", and the attribute name is appended even when the value is 0.
            float _per = teamSkillRate[_type] / 100f;
            str += RefUniformItem.GetAttributeName(_type);
            _per += (float)_lv / (float)level;//技能卡牌等级的加成
            if (_per != 0)
            {
                str += "+" + _per.ToString("F1") + "%";
            }
        }

        return str;
    }

    /// <summary>
    /// Maps a team type to its stored team data. Guild TD and ladder types index the first three
    /// entries of their lists, and any unlisted type falls back to the normal team.
    /// </summary>
    private CardTeamData GetTeam(TeamType _type)
    {
        switch (_type)
        {
            case TeamType.Normal:
                return PluginSingleton<CardTeamMgr>.Instance.normalTeam;
            case TeamType.Arena:
                return PluginSingleton<CardTeamMgr>.Instance.arenaTeam;
            case TeamType.EndlessTeam:
                return PluginSingleton<CardTeamMgr>.Instance.endlessTeam;
            case TeamType.GuildTeam:
                return PluginSingleton<CardTeamMgr>.Instance.guildTeam;
            case TeamType.HonorAttackTeam:
                return PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam;

            case TeamType.HONOR_DEFENSE:
                return PluginSingleton<CardTeamMgr>.Instance.honorDefenseTeam;
            case TeamType.GuildTDTeam1:
                return PluginSingleton<GuildTDMgr>.Instance.teamDatas_Temp[0];
            case TeamType.GuildTDTeam2:
                return PluginSingleton<GuildTDMgr>.Instance.teamDatas_Temp[1];
            case TeamType.GuildTDTeam3:
                return PluginSingleton<GuildTDMgr>.Instance.teamDatas_Temp[2];
            case TeamType.LadderArena1:
                return PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList[0];
            case TeamType.LadderArena2:
                return PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList[1];
            case TeamType.LadderArena3:
                return PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList[2];
            case TeamType.GuildWar:
                return PluginSingleton<GuildWarMgr>.Instance.viewTeamData;
            case TeamType.ChouseBarrier:
                return PluginSingleton<CardTeamMgr>.Instance.barrierArenaTeam;

            default:
                return PluginSingleton<CardTeamMgr>.Instance.normalTeam;
        }
    }
}
