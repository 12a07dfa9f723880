/*
 * Coordinates the client side of player-versus-player fights across many game modes, and holds the
 * data of one fight at a time. Init registers pairs of server-reply handlers with ProtolHandler,
 * and Clear removes the same pairs. A mode's Send_ method asks the server to start a fight. Its
 * begin handler finds the opponent's team, re-running itself once the data arrives if it is not
 * cached. It then fills the shared attacker and defender fields through RecordArenaOpponent and
 * RecordArenaOpponentHallow, and opens the combat scene through an Into*Dungeon method. When the
 * fight ends, a commit Send_ method builds a review from those same fields with
 * GetFightReviewInfo, and the matching reply handler opens a result window, so the record step
 * must come before entering or committing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Every handler and Send method here reads or overwrites the same public fields, so beginning a
/// new fight replaces whatever the previous fight left behind.
/// </summary>
public class ArenaCombatMgr : Singleton<ArenaCombatMgr> {
    // 记录当前的战斗 ----------------
    public long fightID = 0; //当前战斗的ID
    /// <summary>
    /// Written by the guild war, ladder, guild TD and JinBiaoSai commit senders and by
    /// SendLadderArenaGiveUp. It is read back when the server answers a TD or ladder commit.
    /// </summary>
    public core.ProtoEnum.FightResult fightResult; //当前战斗的结果
    
    /// <summary>
    /// One-based round of a ladder fight, used as fightRound - 1 to index the ladder team lists. A
    /// successful search resets it to 1 and each drawn round adds one; it is also sent with the
    /// ladder commit and the ladder open message.
    /// </summary>
    public int fightRound = 1     ;   // 战斗的轮次
    /// <summary>
    /// Set by Send_BeginSearchLadderOpponent. The ladder result and give-up handlers show the
    /// friend result window when it is 1, and the ladder result window for any other value.
    /// </summary>
    public int ladderFightType = 1; //天梯战斗类型 1,普通请求/2天梯请求
    
    /// <summary>
    /// Created up front, so the Winner setter and GetFightReviewInfo find an object instead of null
    /// before the first RecordArenaOpponent call replaces it.
    /// </summary>
    public ArenaInfo attackInfo = new ArenaInfo();//当前战斗的攻击者数据
    /// <summary>
    /// Null until RecordArenaOpponent runs. GetFightReviewInfo and the damage records call
    /// GetTeamPower on it.
    /// </summary>
    public CardTeamData attackTeam;//当前战斗的攻击者队伍数据
	/// <summary>
	/// The balance-mode begin handler records null here and in defenderBuildingBuff.
	/// </summary>
	public RefGuildBuildingLevel attackBuildingBuff; //当前战斗的攻击者玩家战场建筑信息
    /// <summary>
    /// RecordArenaOpponentHallow replaces this list and the level list together, so they must stay
    /// the same length, with index i of one matching index i of the other.
    /// </summary>
    public List<int> attackHallowskillIds = new List<int>();      //圣物技能Id
    public List<int> attackHallowskillLevels = new List<int>();    //圣物技能等级  与 圣物技能 一一对应
    /// <summary>
    /// May be null, as in balance mode. AttackerPassiveSkillList checks for that before using it.
    /// </summary>
    public GuardianInfo attackGuardian;//当前战斗的攻击者玩家守护者信息

    /// <summary>
    /// Mirrors attackInfo for the other side. The ladder draw path passes the current value back
    /// into RecordArenaOpponent, so the defender of round one stays the defender in later rounds.
    /// </summary>
    public ArenaInfo defenderInfo = new ArenaInfo();//当前战斗的防守者数据
    /// <summary>
    /// Its GetTeamPower result goes into the review's defender power and into the guild war and
    /// ladder damage records.
    /// </summary>
    public CardTeamData defenderTeam;//当前战斗的防守者队伍数据
	public RefGuildBuildingLevel defenderBuildingBuff; //当前战斗的防守者玩家战场建筑信息
    /// <summary>
    /// Taken from the opponent's info, or from LadderArenaMgr for the ladder, and paired index by
    /// index with defenderHallowskillLevels.
    /// </summary>
    public List<int> defenderHallowskillIds = new List<int>();    //圣物技能Id
    public List<int> defenderHallowskillLevels = new List<int>();  //圣物技能等级  与 圣物技能 一一对应
    /// <summary>
    /// Null in balance mode. DefenderPassiveSkillList returns an empty dictionary in that case.
    /// </summary>
    public GuardianInfo defenderGuardian;//当前战斗的防守者玩家守护者信息

    /// <summary>
    /// Changed only through the Winner setter. Within this class it is set only on the local
    /// branches that have no fight id.
    /// </summary>
    public long winnerCid = 0;//当前战斗的胜利者ID
    public long winnerServerId = 0;//当前战斗的胜利者服务器Id

   /// <summary>
   /// A write-only property: assigning Attack or Defend copies that side's cid and serverId into
   /// the winner fields. Any other value leaves both fields as they were.
   /// </summary>
   public FightGroupType Winner
    {
        set
        {
            // Reads whatever attackInfo holds at the moment, so Winner must be set after
            // RecordArenaOpponent for the ids to belong to the current fight.
            if (value == FightGroupType.Attack)
            {
                winnerCid = attackInfo.cid;
                winnerServerId = attackInfo.serverId;
            }
            else if (value == FightGroupType.Defend)
            {
                winnerCid = defenderInfo.cid;
                winnerServerId = defenderInfo.serverId;
            }
        }
    }
    // 记录当前的战斗 ----------------
    public void Init()
    {
        // Each RegisterHandler call pairs a system id and a message id with one handler method,
        // and Clear has a matching UnregisterHandler for each. A new mode needs both calls, or its
        // handler stays attached after Clear.
        ProtolHandler protolHandle = PluginSingleton<ProtolHandler>.Instance;
        
        //竞技场
        protolHandle.RegisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_16_SAVEARENAFIGHTREVIEW, OnSaveArenaFight, true);
        // OnGetBeginArenaFight answers Send_BeginArenaFight, and OnSaveArenaFight answers the
        // review that Send_SaveArenaFight sends at the end of the fight.
        protolHandle.RegisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_48_BEGINARENAFIGHT, OnGetBeginArenaFight, true);
        //公会塔防
        protolHandle.RegisterHandler((int)SysId._ID_18_TD, (int)S1222_TD._ID_33_BEGINFIGHT, S1221_GuildTDBeginFight, true);
        // The guild TD pair answers Send_BeginTDPlunderFight and Send_CommitTDPlunderFightResult.
        protolHandle.RegisterHandler((int)SysId._ID_18_TD, (int)S1222_TD._ID_34_COMMITFIGHTRECORD, S1222_CommitTDFightResult, true);
        //金票赛
		protolHandle.RegisterHandler((int)SysId._ID_21_BUT, (int)S1521_BUT._ID_7_BEGINFIGHT, S1507_JinBiaoSaiBeginFight, true);
		// The JinBiaoSai pair answers Send_C1508_JinBiaoSaiCommitFight for the commit step.
		protolHandle.RegisterHandler((int)SysId._ID_21_BUT, (int)S1521_BUT._ID_8_COMMITFIGHT, S1508_JinBiaoSaiCommitFight, true);
        //天空竞技场
        protolHandle.RegisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_114_BEGINTJARENAFIGHT, OnBeginSkyArenaFight, true);
        // The commit handler answers SendCommitSkyArenaFightResult.
        protolHandle.RegisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_115_COMMITTJARENAFIGHTRESULT, OnCommitSkyArenaFightResult, true);
        //公会战
		protolHandle.RegisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_50_BEGINPLUNDERFIGHT, S0a32_BeginPlunderFight, true);
		// The guild war pair drives the plunder chain: the commit handler can call
		// Send_BeginPlunderFight again, which brings the begin handler back.
		protolHandle.RegisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_62_COMMITFIGHTRECORD, S0a3e_CommitGuildWarFight, true);
        //跨服天梯竞技场
        protolHandle.RegisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_181_BEGINSEARCH, S0bb5_BeginSearchLadderOpponent, true);
        // The four ladder handlers cover search, start, each round's commit, and giving up. They
        // share fightID and fightRound, which the search handler sets.
        protolHandle.RegisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_182_BEGINFIGHT, S0bb6_BeginLadderArenaFight, true);
        protolHandle.RegisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_183_COMMITROUNDRESULT, S0bb7_CommitLadderArenaFight, true);
        protolHandle.RegisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_194_GIVEUP, S0bc2_GiveUpLadderArenaFight, true);

        //荣耀竞技场
        protolHandle.RegisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_11_BEGINFIGHT, OnBeginGloryArenaFight, true);
        // SendHonorArenaResult sends either this save message or the low-level one registered
        // below, depending on the arena type.
        protolHandle.RegisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_12_SAVEFIGHTREVIEW, SaveGloryArenaFightReview, true);

        //公会跨服巅峰赛
        protolHandle.RegisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_85_BEGINFIGHT, S0a55_BeginGuildFinalFight, true);
        // The guild final pair answers Send_BeginGuildFinalFight and Send_CommitGuildFinalFight.
        protolHandle.RegisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_86_COMMITFIGHT, S0a55_CommitGuildFinalFight, true);
        
        //关卡竞技场
        protolHandle.RegisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_68_BEGINBARRIERARENAFIGHT, S1744_BeginBarrierArenaFight, true);
        // The barrier arena pair answers Send_RichRiskBeginFight and Send_RichRiskCommitFight.
        protolHandle.RegisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_69_COMMITBARRIERARENAFIGHT, S1745_CommitBarrierArenaFight, true);
        
        //低级荣耀竞技场
        protolHandle.RegisterHandler((int)SysId._ID_25_LOWGLORYARENA, (int)S1925_LOWGLORYARENA._ID_34_BEGINFIGHT, S1922_LowGloryArena_BeginFight, true);
        // The low-level glory pair mirrors the glory pair above, and its handlers read the same
        // HonorArenaMgr rank data.
        protolHandle.RegisterHandler((int)SysId._ID_25_LOWGLORYARENA, (int)S1925_LOWGLORYARENA._ID_35_SAVEFIGHTREVIEW, S1923_LowGloryArena_SaveFightReview, true);
    
		//均衡模式竞技场
        protolHandle.RegisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_6_BEGINFIGHT, S2106_Balance_BeginFight, true);
        // The balance pair answers Send_Balance_BeginFight and Send_Balance_CommitFight.
        protolHandle.RegisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_7_COMMITFIGHT, S2107_Balance_CommitFight, true);
	   
	   protolHandle.RegisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_23_DRAWCARDINFO, S2117_Balance_DrawCardInfo, false);
    }



    public void Clear()
    {
        // Must remove the same handler methods Init added. Each call names the system id, the
        // message id and the method.
        ProtolHandler protolHandle = PluginSingleton<ProtolHandler>.Instance;
        //竞技场
        protolHandle.UnregisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_16_SAVEARENAFIGHTREVIEW, OnSaveArenaFight);
        protolHandle.UnregisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_48_BEGINARENAFIGHT, OnGetBeginArenaFight);
        
        //公会塔防
		protolHandle.UnregisterHandler((int)SysId._ID_18_TD, (int)S1222_TD._ID_33_BEGINFIGHT, S1221_GuildTDBeginFight);
		protolHandle.UnregisterHandler((int)SysId._ID_18_TD, (int)S1222_TD._ID_34_COMMITFIGHTRECORD, S1222_CommitTDFightResult);
        
        //金票赛
		protolHandle.UnregisterHandler((int)SysId._ID_21_BUT, (int)S1521_BUT._ID_7_BEGINFIGHT, S1507_JinBiaoSaiBeginFight);
		protolHandle.UnregisterHandler((int)SysId._ID_21_BUT, (int)S1521_BUT._ID_8_COMMITFIGHT, S1508_JinBiaoSaiCommitFight);
        
        //天空竞技场
		protolHandle.UnregisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_114_BEGINTJARENAFIGHT, OnBeginSkyArenaFight);
		protolHandle.UnregisterHandler((int)SysId._ID_6_ARENA, (int)S0610_ARENA._ID_115_COMMITTJARENAFIGHTRESULT, OnCommitSkyArenaFightResult);
        
        //公会战
		protolHandle.UnregisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_50_BEGINPLUNDERFIGHT, S0a32_BeginPlunderFight);
	   protolHandle.UnregisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_62_COMMITFIGHTRECORD, S0a3e_CommitGuildWarFight);
        
        //跨服天梯竞技场
        protolHandle.UnregisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_181_BEGINSEARCH, S0bb5_BeginSearchLadderOpponent);
        protolHandle.UnregisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_182_BEGINFIGHT, S0bb6_BeginLadderArenaFight);
        protolHandle.UnregisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_183_COMMITROUNDRESULT, S0bb7_CommitLadderArenaFight);
        protolHandle.UnregisterHandler((int)SysId._ID_11_LADDER_ARENA, (int)S0bb0_LADDER.Protocol.Type.__ID_194_GIVEUP, S0bc2_GiveUpLadderArenaFight);
        
        //荣耀竞技场
        protolHandle.UnregisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_11_BEGINFIGHT, OnBeginGloryArenaFight);
        protolHandle.UnregisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_12_SAVEFIGHTREVIEW, SaveGloryArenaFightReview);
        
        //公会跨服巅峰赛
		protolHandle.UnregisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_85_BEGINFIGHT, S0a55_BeginGuildFinalFight);
		protolHandle.UnregisterHandler((int)SysId._ID_10_GUILDWAR, (int)S0a3a_GUILDWAR._ID_86_COMMITFIGHT, S0a55_CommitGuildFinalFight);
        
        //关卡竞技场
        protolHandle.UnregisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_68_BEGINBARRIERARENAFIGHT, S1744_BeginBarrierArenaFight);
        protolHandle.UnregisterHandler((int)SysId._ID_23_WORLDARENA, (int)S1723_WORLDARENA._ID_69_COMMITBARRIERARENAFIGHT, S1745_CommitBarrierArenaFight);
        
        //低级荣耀竞技场
        protolHandle.UnregisterHandler((int)SysId._ID_25_LOWGLORYARENA, (int)S1925_LOWGLORYARENA._ID_34_BEGINFIGHT, S1922_LowGloryArena_BeginFight);
        protolHandle.UnregisterHandler((int)SysId._ID_25_LOWGLORYARENA, (int)S1925_LOWGLORYARENA._ID_35_SAVEFIGHTREVIEW, S1923_LowGloryArena_SaveFightReview);
        //均衡模式竞技场
		protolHandle.UnregisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_6_BEGINFIGHT, S2106_Balance_BeginFight);
        protolHandle.UnregisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_7_COMMITFIGHT, S2107_Balance_CommitFight);
        protolHandle.UnregisterHandler((int)SysId._ID_33_BALANCEGOLDARENA, (int)S2133_BALANCEGOLDARENA._ID_23_DRAWCARDINFO, S2117_Balance_DrawCardInfo);
    }
    /// <summary>
    /// Unlocked when the team level is at least the guardian unlock level, with equality counting.
    /// For example, an unlock level of 30 gives true at team level 30 and false at 29.
    /// </summary>
    public bool AttackerUnlockGuardian()
    {
        return attackInfo.teamLevel >= RefUnlockFunction.GetUnlockData(UnlockType.Guardian).UnlockLevel;
    }
    /// <summary>
    /// Returns the guardian's passive skills only when the guardian is unlocked and both the
    /// guardian and its data exist. Otherwise it returns a new empty dictionary, so callers never
    /// receive null.
    /// </summary>
    public Dictionary<int, bool> AttackerPassiveSkillList()
    {
		if(AttackerUnlockGuardian()
			&& Singleton<ArenaCombatMgr>.Instance.attackGuardian!=null
			&& Singleton<ArenaCombatMgr>.Instance.attackGuardian.data!=null)
        {
			return attackGuardian.PassiveSkillList();
		}
        return new Dictionary<int, bool>();
    }
    /// <summary>
    /// Same test as AttackerUnlockGuardian, but against the defender's team level.
    /// </summary>
    public bool DefenderUnlockGuardian()
    {
        return defenderInfo.teamLevel >= RefUnlockFunction.GetUnlockData(UnlockType.Guardian).UnlockLevel;
    }
    /// <summary>
    /// Returns an empty dictionary when the defender's guardian is locked, null, or has no data, as
    /// after a balance-mode begin, which records null guardians.
    /// </summary>
    public Dictionary<int, bool> DefenderPassiveSkillList()
    {
        if (DefenderUnlockGuardian() && defenderGuardian != null && defenderGuardian.data != null)
        {
            return defenderGuardian.PassiveSkillList();
        }
        return new Dictionary<int, bool>();
    }
    /// <summary>
    /// Overwrites the fight id and all four per-side fields for both sides in one call, without
    /// checking for null. The hallow lists are not touched, so paths that skip
    /// RecordArenaOpponentHallow, such as guild TD and balance mode, keep the lists from whichever
    /// fight last set them.
    /// </summary>
    public void RecordArenaOpponent(long _fightID, ArenaInfo _attackInfo, CardTeamData _attackTeam,RefGuildBuildingLevel _attckPvpBuilding, GuardianInfo _attackGuardian,
        ArenaInfo _defenderInfo, CardTeamData _defenderTeam, RefGuildBuildingLevel _defenderPvpBuilding, GuardianInfo _defenderGuardian)
    {
        fightID = _fightID;
        attackInfo = _attackInfo;
        attackTeam = _attackTeam;
		attackBuildingBuff = _attckPvpBuilding; //当前战斗的攻击者玩家战場bufff信息
        attackGuardian = _attackGuardian;
        defenderInfo = _defenderInfo;
        defenderTeam = _defenderTeam;
		defenderBuildingBuff = _defenderPvpBuilding; //当前战斗的防守者玩家战場buff信息
        defenderGuardian = _defenderGuardian;
    }

    /// <summary>
    /// Stores the four list references as given, without copying. Later changes to the source
    /// lists, such as HallowMgr's, show through these fields.
    /// </summary>
    public void RecordArenaOpponentHallow(List<int> _attackHallowskillIds, List<int> _attackHallowskillLevels, List<int> _defenderHallowskillIds, List<int> _defenderHallowskillLevels)
    {
        attackHallowskillIds = _attackHallowskillIds;         //圣物技能Id
        attackHallowskillLevels = _attackHallowskillLevels;   //圣物技能等级  与 圣物技能 一一对应
        defenderHallowskillIds = _defenderHallowskillIds;     //圣物技能Id
        defenderHallowskillLevels = _defenderHallowskillLevels; //圣物技能等级  与 圣物技能 一一对应
    }

    /// <summary>
    /// Opens the combat window first, then posts the open message with the teams and building buffs
    /// that RecordArenaOpponent stored, so that recording must already have happened.
    /// </summary>
    public void IntoArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
		Send.SendMsg(SendType.OPEN_ARENA_COMBAT, attackTeam,attackBuildingBuff, defenderTeam, defenderBuildingBuff );
    }
	
	/// <summary>
	/// Same steps as IntoArenaDungeon but with the honor open message. Both the glory and the
	/// low-level glory begin handlers use it.
	/// </summary>
	public void IntoHonorArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
		Send.SendMsg(SendType.OPEN_HONOR_ARENA_COMBAT, attackTeam,attackBuildingBuff, defenderTeam, defenderBuildingBuff);
	}
    
	public void IntoFriendArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
		Send.SendMsg(SendType.OPEN_FRIEND_ARENA_COMBAT, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff);
    }

    /// <summary>
    /// Opens CombatWindow rather than ArenaCombatWindow before posting the sky arena open message.
    /// </summary>
    private void IntoSkyArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<CombatWindow>();
		Send.SendMsg(SendType.OPEN_SKY_ARENA_COMBAT, attackTeam,attackBuildingBuff, defenderTeam, defenderBuildingBuff);
    }

    // 公会战
    public void IntoGuildWarPvpDungeon(int _levelID, List<core.TDMineInfo.tdCardInfo> _enemyHpList)
    {
        // Opened before the hit-point lookup below is built, so the window exists when the open
        // message is posted.
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();

        // Re-keys the enemy hit-point list by card sid. Duplicate sids keep the last entry: two
        // entries with sid 5 leave only the second in the dictionary.
        Dictionary<long, core.TDMineInfo.tdCardInfo> enemyHpDic = new Dictionary<long, core.TDMineInfo.tdCardInfo>();
        for (int i = 0, max = _enemyHpList.Count; i < max; i++)
        {
            enemyHpDic[_enemyHpList[i].sid] = _enemyHpList[i];
        }
        Send.SendMsg(SendType.OPEN_GUILD_WAR_PVP, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff, _levelID, enemyHpDic);
    }

    /// <summary>
    /// Opens no window, unlike most Into methods, and only posts the championship open message.
    /// </summary>
    public void IntoChampionshipDungenon()
    {
        Send.SendMsg(SendType.OPEN_CHAMPIONSHIP_COMBAT, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff);
    }

    /// <summary>
    /// Also opens no window itself. S0bb6_BeginLadderArenaFight opens ArenaCombatWindow before
    /// calling it, while the draw path in the ladder commit handler calls it directly. fightRound
    /// tells the receiver which round is being fought.
    /// </summary>
    public void IntoLadderArenaDungeon()
    {
        Send.SendMsg(SendType.OPEN_LADDER_ARENA_COMBAT, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff, fightRound);
    }
    // 跨服巅峰赛
    public void IntoGuildFinalPVPDungeon()
    {
        // Opens the arena combat window, then posts the guild final open message with the recorded
        // teams.
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>(); 
        Send.SendMsg(SendType.OPEN_GUILD_FINAL_PVP_COMBAT, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff);
    }
	
	public void IntoBarrierArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
		Send.SendMsg(SendType.OPEN_BARRIER_ARENA_COMBAT, attackTeam,attackBuildingBuff, defenderTeam, defenderBuildingBuff);
	}

	/// <summary>
	/// S2106_Balance_BeginFight already opens ArenaCombatWindow before calling this, so the open
	/// call runs twice on that path.
	/// </summary>
	public void IntoBalanceArenaDungeon()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
		Send.SendMsg(SendType.OPEN_BALANCE_ARENA_COMBAT, attackTeam, attackBuildingBuff, defenderTeam, defenderBuildingBuff);
	}
    
    /// <summary>
    /// Clears fightID before looking at the result, so a later Send_SaveArenaFight without a new
    /// begin takes the no-id branch. On success the gained score is added locally: a score of 1200
    /// with addScore 15 becomes 1215 before the result window opens.
    /// </summary>
    private void OnSaveArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_SaveArenaFightReview.data data = _msg.GetPacketData<c2g.S_SaveArenaFightReview.data>();
        fightID = 0;
        if (data.success)
        {
            Singleton<ArenaMgr>.Instance.playerArenaInfo.score += data.addScore;
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenArenaResultWindow(data.addScore, data.addGold, data.addExp, data.gcScore);
        }
        else
        {
            // On failure it shows the text GameMessage.GetLang returns for this key, and passes
            // ReturnCityMainWindow as the prompt's callback.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CombatError"), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }

    private void SaveGloryArenaFightReview(CrystalNetClient.NetworkPacket _msg)
    {
        // The rank shown as the earlier rank is beginFightRank, which OnBeginGloryArenaFight
        // stored when the fight started.
        c2g.S_SaveGloryArenaFightReview.data data = _msg.GetPacketData<c2g.S_SaveGloryArenaFightReview.data>();
        // Reset before the result check, just as in OnSaveArenaFight.
        fightID = 0;
        if (data.result == core.ProtoEnum.WorldServerResult.SUCCESS)
        {
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenHonorArena(data.gcScore, Singleton<HonorArenaMgr>.Instance.beginFightRank, data.rank,data.prize, data.arenaScore);
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.result.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }
    
    private void OnGetBeginArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        // Shared pattern of the begin handlers: use the defender's team if it is cached; otherwise
        // request the player's info and run again with the same packet once the reply arrives.
        c2g.S_BeginArenaFight.data data = _msg.GetPacketData<c2g.S_BeginArenaFight.data>();
        switch (data.res)
        {
            case core.ProtoEnum.GeneralErrorResult.SUCCESS:
                // The lookup uses the currently selected server and the normal team type, which
                // the retry branch also passes when it asks for the data.
                CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(PluginSingleton<PlayerInforMgr>.Instance.selectServer, data.defenderCid, TeamType.Normal);
                if (team != null)
                {
                    ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(PluginSingleton<PlayerInforMgr>.Instance.selectServer, data.defenderCid);
                    // The attacker side uses the player's arena info, arena team, guild PvP
                    // building and battle guardian. The defender side comes entirely from the
                    // cached opponent info and team.
                    RecordArenaOpponent(data.fightId, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.arenaTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                    // Must follow RecordArenaOpponent and come before IntoArenaDungeon, so the
                    // skill lists match the fight being opened.
                    RecordArenaOpponentHallow( PluginSingleton<HallowMgr>.Instance.skillIds,PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                    IntoArenaDungeon();
                }
                else
                {
                    // Asks for the missing opponent data and then queues a one-shot callback that
                    // re-enters this handler with the same packet, where the cached lookup at the
                    // top runs again.
                    Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(PluginSingleton<PlayerInforMgr>.Instance.selectServer, data.defenderCid, TeamType.Normal);
                    EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ()=>{ OnGetBeginArenaFight(_msg); }, true);
                }
                break;
            default:
                // Any result other than SUCCESS gets the same prompt; the specific code is not
                // shown.
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CantAttendPVP"), null, null, false);
                break;
        }
    }

    private void S1221_GuildTDBeginFight(CrystalNetClient.NetworkPacket _msg)
    {
        // The guild TD defender is the owner of the mine chosen under the SELF view. The mine must
        // hold at least three defence teams, because indexes 0, 1 and 2 are read below.
        c2g.S_GuildTD_BeginFight.data protoData = _msg.GetPacketData<c2g.S_GuildTD_BeginFight.data>();
        switch (protoData.result)
        {
            case core.ProtoEnum.GeneralErrorResult.SUCCESS:
                {
                    TDMineInfo tdMineInfo = PluginSingleton<GuildTDMgr>.Instance.GetChallengeMine(TDMapViewType.SELF);

                    TDDefenceTeam[] teamList = tdMineInfo.tdDefenceTeams;

                    // Turns the server's card hit points into a dictionary keyed by each card's
                    // sid, with a later duplicate sid replacing the earlier one.
                    Dictionary<long, TDDfenceHp> enemyHpList = new Dictionary<long, TDDfenceHp>();
                    for (int x = 0; x < protoData.cardHpList.cardHp.Count; x++)
                    {
                        TDDfenceHp NewTd = new TDDfenceHp();
                        NewTd.SetData(protoData.cardHpList.cardHp[x]);
                        enemyHpList[NewTd.sid] = NewTd;
                    }
                    // Only the first defence team and its guardian are recorded as the defender.
                    // No hallow skills are recorded on this path.
                    RecordArenaOpponent(protoData.fightID, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.guildTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, tdMineInfo.ownerInfo, teamList[0].team, tdMineInfo.ownerInfo.pvpBuilding, teamList[0].guardianInfo);
                    // Posts the attacker's battle and reserve cards and the battle cards of all
                    // three defence teams directly, without any Into method and without opening a
                    // window here.
                    Send.SendMsg(SendType.OPEN_GUILD_TD_DUNGEON, attackTeam.recordBattle, attackTeam.recordReserve, attackBuildingBuff,
                    teamList[0].team.recordBattle, teamList[1].team.recordBattle, teamList[2].team.recordBattle, defenderBuildingBuff, enemyHpList);
                }
                break;
            default:
                // Failure shows a message keyed by the result enum's name.
                GameMessage.ShowMessage(protoData.result.ToString());
                break;
        }
    }

    private void S1222_CommitTDFightResult(CrystalNetClient.NetworkPacket _msg)
    {
        // Ignores the reply unless a dungeon exists and has ended. In that case nothing is shown,
        // and the mine id is left as it was.
        if (Singleton<DungeonMgr>.Instance.CurDungeon == null || !Singleton<DungeonMgr>.Instance.CurDungeon.IsEnd())
            return;

        c2g.S_GuildTD_CommitFightResult.data protoData = _msg.GetPacketData<c2g.S_GuildTD_CommitFightResult.data>();
        switch (protoData.result)
        {
            case core.ProtoEnum.GeneralErrorResult.SUCCESS:
                // The win flag comes from the locally stored fightResult, set by
                // Send_CommitTDPlunderFightResult, not from the reply.
                BaseWindowWrapper<ArenaResultWindow>.instance.OpenAttackTDResultWindow(fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS, protoData.prize);
                if (fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS)
                {
                    // After a successful attack, the mine id is set to 0 on the SELF challenge
                    // mine.
                    PluginSingleton<GuildTDMgr>.Instance.GetChallengeMine(TDMapViewType.SELF).mineId = 0;
                }
                break;
            default:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CombatError"), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
                break;
        }
    }
   //金票赛
    private void S1507_JinBiaoSaiBeginFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_JinBiaoSaiBeginFight.data data = _msg.GetPacketData<c2g.S_JinBiaoSaiBeginFight.data>();
        switch (data.result)
        {
            case core.ProtoEnum.GeneralErrorResult.SUCCESS:
                // With no current group the handler returns with no message and no retry.
                Championship.GroupInfo groupInfo = Singleton<ChampionshipMgr>.Instance.GetCurrentGroupInfo();
                if (groupInfo == null) return;

                PlayerID defender = groupInfo.GetDefender();
                CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(defender.serverId, defender.cid, TeamType.Normal);
                if (team != null)
                {
                    ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(defender.serverId, defender.cid);
                    // When the room knows the defender, the room's name overrides the cached
                    // opponent name.
                    ArenaInfo arenaInfo = Singleton<ChampionshipMgr>.Instance.roomInfo.GetArenaInfo(defender);
                    if(arenaInfo != null)
                        otherPlayerInfo.name = arenaInfo.name;

                    Championship.PlayerChampionInfo playerInfo = Singleton<ChampionshipMgr>.Instance.playerInfo;
                    // The fight id is the sum of the room and group numbers: room 12 and group 3
                    // give 15. The commit for this mode does not send fightID.
                    long fightId = playerInfo.roomNo + playerInfo.groupNo;

                    // The attacker uses the arena team, as in the normal arena.
                    RecordArenaOpponent(fightId, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.arenaTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo,
                        otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                    RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                    IntoChampionshipDungenon();
                }
                else
                {
                    Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(defender.serverId, defender.cid, TeamType.Normal);
                    // Retries with the same packet once the defender's data arrives, so
                    // GetCurrentGroupInfo and GetDefender are evaluated again.
                    EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, () => { S1507_JinBiaoSaiBeginFight(_msg); }, true);
                }
                break;
            default:
                GameMessage.ShowMessage(data.result.ToString());
                break;
        }
    }
    //金票赛
    private void S1508_JinBiaoSaiCommitFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_JinBiaoSaiCommitFight.data protoData = _msg.GetPacketData<c2g.S_JinBiaoSaiCommitFight.data>();
        switch (protoData.result)
        {
            case core.ProtoEnum.GeneralErrorResult.SUCCESS:
                // Success shows only the gcScore from the reply.
                BaseWindowWrapper<ArenaResultWindow>.instance.OpenTournament(protoData.gcScore);
                break;
            default:
                GameMessage.ShowMessage(protoData.result.ToString());
                break;
        }
    }

    private void OnBeginSkyArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        // The sky arena checks ret, while most other handlers check res or result; a failure shows
        // the same prompt as the normal arena.
        c2g.S_BeginTJArenaFight.data data = _msg.GetPacketData<c2g.S_BeginTJArenaFight.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
			long cid = data.defenderCid;
            CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(PluginSingleton<PlayerInforMgr>.Instance.selectServer, cid, TeamType.Normal);
            if (team != null)
            {
                ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(PluginSingleton<PlayerInforMgr>.Instance.selectServer, cid);
                // The attacker side uses the normal team, not the arena team.
                RecordArenaOpponent(data.fightId, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.normalTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                RecordArenaOpponentHallow( PluginSingleton<HallowMgr>.Instance.skillIds,PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                IntoSkyArenaDungeon();
            }
            else
            {
                // Uses data.defenderCid, the same value held in cid above, both for the request
                // and for the retry lookup.
                Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(PluginSingleton<PlayerInforMgr>.Instance.selectServer, data.defenderCid, TeamType.Normal);
                EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ()=>{ OnBeginSkyArenaFight(_msg); }, true);
            }
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CantAttendPVP"), null, null, false);
        }
    }

    private void OnCommitSkyArenaFightResult(CrystalNetClient.NetworkPacket _msg)
    {
        // The whole reply object is passed to the result window.
        c2g.S_CommitTJArenaFightResult.data data = _msg.GetPacketData<c2g.S_CommitTJArenaFightResult.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenSkyArenaResultWindow(data);
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("CombatError"), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }

    private void S0a32_BeginPlunderFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuildWar_BeginPlunderFight.data data = _msg.GetPacketData<c2g.S_GuildWar_BeginPlunderFight.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // fightID is stored before the prepare window's type is checked, so the commit reply
            // can use it for either type.
            fightID = data.fightId;
            StrongHoldInfo strongHoldInfo = PluginSingleton<GuildWarMgr>.Instance.GetStrongHoldInfo(data.id);

            // The branch follows the static type of GuildPlunderPrepareWindow. A type other than
            // Plunder or EmptyFight does nothing after storing fightID.
            if (GuildPlunderPrepareWindow.type == GuildPlunderPrepareWindow.PointType.Plunder)
            {
                // Counted here, at the start of each plunder fight. The commit handler compares
                // this count with GuildWarMaxFightRound.
                PluginSingleton<GuildWarMgr>.Instance.fightCount++;
                OtherPlayerTeamData otherPlayerTeamData = new OtherPlayerTeamData(TeamType.GuildWar);
                // The defender's team and info come inside the reply and are not looked up in a
                // cache, so this path never retries.
                otherPlayerTeamData.SetData(data.teamInfo);
                RecordArenaOpponent(data.fightId, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.normalTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo,
                    otherPlayerTeamData.fightInfo, otherPlayerTeamData.teamData, otherPlayerTeamData.fightInfo.pvpBuilding, otherPlayerTeamData.fightInfo.guardianInfo);
                RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerTeamData.fightInfo.skillIds, otherPlayerTeamData.fightInfo.skillLevels);

                IntoGuildWarPvpDungeon(strongHoldInfo.strongHold.PlunderLevelID, data.cardHpList);
            }
            else if (GuildPlunderPrepareWindow.type == GuildPlunderPrepareWindow.PointType.EmptyFight)
            {
                // The empty fight has no opponent to record; it opens CombatWindow and posts only
                // the level id.
                WindowManager.Instance.OpenAndRecordAllOpen<CombatWindow>();
                Send.SendMsg(SendType.OPEN_GUILD_WAR_EMPTY, strongHoldInfo.strongHold.EmptyLevelID);
            }
        }
        else
        {
            GameMessage.ShowMessage(data.ret.ToString());
        }
    }

    private void S0a3e_CommitGuildWarFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuildWar_CommitFightRecord.data data = _msg.GetPacketData<c2g.S_GuildWar_CommitFightRecord.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            if (GuildPlunderPrepareWindow.type == GuildPlunderPrepareWindow.PointType.Plunder)
            {
                // The prize and activity add up across the chained plunder fights, so the summary
                // window shows the total of all fights in the chain.
                PluginSingleton<GuildWarMgr>.Instance.prize.AddRange(data.prize);
                PluginSingleton<GuildWarMgr>.Instance.activity += data.activity;
                // The damage dictionaries from DungeonMgr are copied into new dictionaries, so the
                // stored record does not change when DungeonMgr's lists change later.
                PluginSingleton<GuildWarMgr>.Instance.damageRecordList.Add(new DamageRecordInfo(attackInfo.name, defenderInfo.name, string.Empty, string.Empty,
                    Singleton<ArenaCombatMgr>.Instance.attackTeam.GetTeamPower(), Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetTeamPower(),
                    new Dictionary<int, DamageInfo>(Singleton<DungeonMgr>.Instance.attackerDamageList), new Dictionary<int, DamageInfo>(Singleton<DungeonMgr>.Instance.defenderDamageList), data.result == 1));

				// In this reply a result of 1 counts as a win, both for the record above and for
				// the branch below.
				if (data.result == 1)
                {
                    // Time left in the current stage. For example, two minutes left makes
                    // TotalMinutes 2, which is below 3 and ends the chain.
                    TimeSpan duration =
						PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.stageDueTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow);
				
                    // After a win the chain stops when the fight count has reached the maximum,
                    // when finalTeam is above 0, or when less than three minutes are left.
                    // Otherwise the next plunder fight on the same stronghold is requested at
                    // once.
                    if (PluginSingleton<GuildWarMgr>.Instance.fightCount >= PluginSingleton<GeneralDefine>.Instance.GuildWarMaxFightRound
                        || data.finalTeam > 0 || duration.TotalMinutes < 3)
                    {
                            BaseWindowWrapper<ArenaResultWindow>.instance.OpenGuildBattlePvp(true, PluginSingleton<GuildWarMgr>.Instance.prize, PluginSingleton<GuildWarMgr>.Instance.activity);
                    }
                    else
                    {
                        Send_BeginPlunderFight(GuildPlunderPrepareWindow.strongHoldInfo.id);
                    }
                }
                else
                {
                    // A loss always ends the chain and shows the summary with the prize and
                    // activity gathered so far.
                    BaseWindowWrapper<ArenaResultWindow>.instance.OpenGuildBattlePvp(false, PluginSingleton<GuildWarMgr>.Instance.prize, PluginSingleton<GuildWarMgr>.Instance.activity);
                }
            }
            else if (GuildPlunderPrepareWindow.type == GuildPlunderPrepareWindow.PointType.EmptyFight)
            {
                // The empty fight reports this reply's prize, damage and activity, with no total
                // across fights.
                BaseWindowWrapper<GuildLevelResultWindow>.instance.OpenGuildWarResult(data.prize, data.damage, data.activity);
            }
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.ret.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }

    private void S0bb5_BeginSearchLadderOpponent(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_LadderArena_BeginSearch.data data = _msg.GetPacketData<c2g.S_LadderArena_BeginSearch.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // A successful search starts a new ladder match: it stores the fight id and resets the
            // round to 1 before the team lists are read.
            fightID = data.fightID;
            fightRound = 1;
            
            LadderArenaInfo otherArenaInfo = new LadderArenaInfo();
            otherArenaInfo.SetData(data.opponentInfo);
            // 刷新战斗情报
            PluginSingleton<LadderArenaMgr>.Instance.RefreshOtherTeamDetail(data.fightInfo.teamList, data.fightInfo.cardList, data.fightInfo.equipList,
            data.fightInfo.campList, data.fightInfo.guildPVPLv, data.fightInfo.guardianInfo, data.fightInfo.nodes, otherArenaInfo);
            
            // With round 1 this reads index 0 of both the player's ladder teams and the opponent
            // teams. RefreshOtherTeamDetail has just rebuilt the opponent lists.
            CardTeamData attTeam = PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList[fightRound - 1];
            CardTeamData defTeam = PluginSingleton<LadderArenaMgr>.Instance.otherTeamList[fightRound - 1];
            // The attacker info is the ladder info, not the arena info. The defender's building,
            // guardian and skills come from LadderArenaMgr, filled in by the refresh above.
            RecordArenaOpponent(fightID, PluginSingleton<LadderArenaMgr>.Instance.ladderInfo, attTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, 
                    otherArenaInfo, defTeam, PluginSingleton<LadderArenaMgr>.Instance.otherPvpBuilding, PluginSingleton<LadderArenaMgr>.Instance.otherGuardianInfo);
            RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, 
                PluginSingleton<LadderArenaMgr>.Instance.skillIds, PluginSingleton<LadderArenaMgr>.Instance.skillLevels);
        }
        else
        {
            // A failed search clears the fight id, so a later Send_BeginLadderArenaFight sends 0.
            fightID = 0;
        }

        // The search window opens whether or not the search succeeded.
        BaseWindowWrapper<TeamArenaSearchWindow>.Open();
    }

    private void S0bb6_BeginLadderArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_LadderArena_BeginFight.data data = _msg.GetPacketData<c2g.S_LadderArena_BeginFight.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // The fight id from this reply replaces the one stored at search time.
            fightID = data.fightID;
            WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
            IntoLadderArenaDungeon();
        }
        else
        {
            GameMessage.ShowMessage(data.ret.ToString());
        }
    }

    private void S0bb7_CommitLadderArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_LadderArena_CommitRoundResult.data data = _msg.GetPacketData<c2g.S_LadderArena_CommitRoundResult.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // The record's win flag uses the locally stored fightResult, while the branches below
            // use the server's data.fightResult.
            PluginSingleton<LadderArenaMgr>.Instance.damageRecordList.Add(new DamageRecordInfo(attackInfo.name, defenderInfo.name, 
                Singleton<LoginMgr>.Instance.GetIdAndServerName(attackInfo.serverId), Singleton<LoginMgr>.Instance.GetIdAndServerName(defenderInfo.serverId),
                Singleton<ArenaCombatMgr>.Instance.attackTeam.GetTeamPower(), Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetTeamPower(),
                    new Dictionary<int, DamageInfo>(Singleton<DungeonMgr>.Instance.attackerDamageList), new Dictionary<int, DamageInfo>(Singleton<DungeonMgr>.Instance.defenderDamageList), fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS));

            if (data.fightResult == 1)//这次玩家胜利
            {  
                // Type 1 shows the friend result window, and any other type shows the ladder
                // result with the full reply.
                if(ladderFightType == 1)
                {
                    BaseWindowWrapper<ArenaResultWindow>.instance.OpenFriendArenaResultWindow(true);
                }
                else
                {
                    BaseWindowWrapper<ArenaResultWindow>.instance.OpenLadderResult(true,data);
                }

            }
            else if (data.fightResult == 2)//这次玩家失败
            {
                
                if(ladderFightType == 1)
                {    
                    BaseWindowWrapper<ArenaResultWindow>.instance.OpenFriendArenaResultWindow(false);
                }
                else
                {            
                    BaseWindowWrapper<ArenaResultWindow>.instance.OpenLadderResult(false,data);
                }

            }
            else if (data.fightResult == 0)//这次战斗无胜负
            {
                //这一轮是平局，回合+1
                fightRound++;
                // After a draw the next round uses the next pair of teams: going from round 1 to
                // round 2 reads index 1 of each list. The lists must have an entry for every round
                // that can be reached.
                int tempRound = fightRound;
                CardTeamData attTeam = PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList[tempRound - 1];
                CardTeamData defTeam = PluginSingleton<LadderArenaMgr>.Instance.otherTeamList[tempRound - 1];
                // Passes defenderInfo back in unchanged, so only the teams change between rounds.
                RecordArenaOpponent(fightID, PluginSingleton<LadderArenaMgr>.Instance.ladderInfo, attTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo,
                    defenderInfo, defTeam, PluginSingleton<LadderArenaMgr>.Instance.otherPvpBuilding, PluginSingleton<LadderArenaMgr>.Instance.otherGuardianInfo);
                RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, PluginSingleton<LadderArenaMgr>.Instance.skillIds, PluginSingleton<LadderArenaMgr>.Instance.skillLevels);

                // Enters the next round straight away, without another begin request to the server
                // and without opening a window here.
                IntoLadderArenaDungeon();
            }

        }
        else//提交这次战斗失败，则提示错误
        {
            // Any failure here sends the player back to the main city window through the prompt's
            // callback.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.ret.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }

    }

    private void S0bc2_GiveUpLadderArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_LadderArena_GiveUp.data data = _msg.GetPacketData<c2g.S_LadderArena_GiveUp.data>();
        if (data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // 重新请求天梯数据            
            PluginSingleton<LadderArenaMgr>.Instance.Send_QueryLadderArenaInfo();

            if (ladderFightType == 1)
            {
                BaseWindowWrapper<ArenaResultWindow>.instance.OpenFriendArenaResultWindow(false);
            }
            else
            {
                // Copies the give-up reply's fields into a round-result object, so
                // OpenLadderResult can take the same type it gets from a normal commit.
                c2g.S_LadderArena_CommitRoundResult.data res = new c2g.S_LadderArena_CommitRoundResult.data();
                res.fightResult = data.fightResult;
                res.progressBefore = data.progressBefore;
                res.progressNow = data.progressNow;
                res.rankBefore = data.rankBefore;
                res.rankNow = data.rankNow;
                res.ret = data.ret;
                res.seasonWin = data.seasonWin;
                res.winRate = data.winRate;
                res.scoreBefore = data.scoreBefore;
                res.scoreNow = data.scoreNow;

                BaseWindowWrapper<ArenaResultWindow>.instance.OpenLadderResult(false, res);
            }
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.ret.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }

    private void S0a55_BeginGuildFinalFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuildFinals_BeginPVPFight.data data = _msg.GetPacketData<c2g.S_GuildFinals_BeginPVPFight.data>();
        if (data.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // The opponent is named by the server and player ids in the reply, not by the selected
            // server.
            CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(data.serverId, data.playerId, TeamType.Normal);
            if (team != null)
            {
                ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(data.serverId, data.playerId);
                // The attacker uses the arena team, as in the normal arena.
                RecordArenaOpponent(data.fightID, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.arenaTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                IntoGuildFinalPVPDungeon();
            }
            else
            {
                Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(data.serverId, data.playerId, TeamType.Normal);
                // Re-runs with the same packet once the player's data arrives.
                EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, () => { S0a55_BeginGuildFinalFight(_msg); }, true);
            }
        }
        else
        {
            GameMessage.ShowMessage(data.res.ToString());
        }
    }

    private void S0a55_CommitGuildFinalFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuildFinals_CommitPVPFight.data data = _msg.GetPacketData<c2g.S_GuildFinals_CommitPVPFight.data>();
        if(data.ret == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // A result of 1 counts as a win. The kill count and the scores before and after come
            // straight from the reply.
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenGuildFinalPvp(data.result == 1, data.prize, data.killCount, data.preScore, data.nowScore);
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.ret.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }
    //开启关卡竞技场监听
    private void S1744_BeginBarrierArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_RichRiskBeginFight.data data = _msg.GetPacketData<c2g.S_RichRiskBeginFight.data>();
        // Success here is tested with RichRiskResult instead of the general result enum.
        if (data.rslt == core.ProtoEnum.RichRiskResult.SUCCESS)
        {
            // The opponent's cid comes from RichRiskMgr's current node, and the server from
            // LoginMgr's selected server.
            CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(Singleton<LoginMgr>.Instance.selectServer, PluginSingleton<RichRiskMgr>.Instance.currentNode.avatar.cid, TeamType.Normal);
            if (team != null)
            {
                ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(Singleton<LoginMgr>.Instance.selectServer, PluginSingleton<RichRiskMgr>.Instance.currentNode.avatar.cid);
                // Records fight id 0 and the barrier arena team. The commit for this mode sends no
                // fight id.
                RecordArenaOpponent(0, Singleton<ArenaMgr>.Instance.playerArenaInfo, PluginSingleton<CardTeamMgr>.Instance.barrierArenaTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(), PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
				RecordArenaOpponentHallow( PluginSingleton<HallowMgr>.Instance.skillIds,PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);
                IntoBarrierArenaDungeon();
            }
            else
            {
                Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(Singleton<LoginMgr>.Instance.selectServer, PluginSingleton<RichRiskMgr>.Instance.currentNode.avatar.cid, TeamType.Normal);
                // Re-runs with the same packet, which reads currentNode again when it runs.
                EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, () => { S1744_BeginBarrierArenaFight(_msg); }, true);
            }
        }
        else
        {
            GameMessage.ShowMessage(data.rslt.ToString());
        }
    }

    //关卡竞技场中断战斗
    private void S1745_CommitBarrierArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_RichRiskCommitFight.data protoData = _msg.GetPacketData<c2g.S_RichRiskCommitFight.data>();
        switch (protoData.rslt)
        {
            case core.ProtoEnum.RichRiskResult.SUCCESS:
                // Success shows only the score.
                BaseWindowWrapper<ArenaResultWindow>.instance.OpenBarrierArena(protoData.score);
                break;
            default:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(protoData.rslt.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
                break;
        }
    }
	//均衡模式
    private void S2106_Balance_BeginFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_Balance_BeginFight.data data = _msg.GetPacketData<c2g.S_Balance_BeginFight.data>();
        if (data.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            // Both teams come from BalanceArenaMgr. Buildings and guardians are recorded as null,
            // so both passive skill lists come back empty, and no hallow skills are recorded.
            RecordArenaOpponent(0, PluginSingleton<BalanceArenaMgr>.Instance.myInfo, PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam, null, null,
                PluginSingleton<BalanceArenaMgr>.Instance.enemyInfo, PluginSingleton<BalanceArenaMgr>.Instance.enemyInfo.defendTeam, null, null);
            WindowManager.Instance.OpenAndRecordAllOpen<ArenaCombatWindow>();
            IntoBalanceArenaDungeon();
        }
        else
        {
            // Failure opens a warning popup keyed by the result's name.
            GameMessage.ShowSystemNotice(data.result.ToString(), MessageWindowType.WARNING_POPUP);
        }
    }

    private void S2107_Balance_CommitFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_Balance_CommitFight.data data = _msg.GetPacketData<c2g.S_Balance_CommitFight.data>();
        // The result window opens whatever the reply holds: there is no result check, the type is
        // cast to BalanceOpponentType, and the player's score is cast to int.
        BaseWindowWrapper<ArenaResultWindow>.instance.OpenBalanceArena(data.fightResult, data.coin, data.score, (BalanceOpponentType)data.type, (int)PluginSingleton<BalanceArenaMgr>.Instance.myInfo.score);
    }
    
	
	//全天候废弃，用最新的 均衡模式代替
    private void S2117_Balance_DrawCardInfo(CrystalNetClient.NetworkPacket _msg)
    {
    }
    //开战(普通)
    public void Send_BeginArenaFight(long _cid)
    {
        // The begin reply arrives in OnGetBeginArenaFight.
        Launch.session.Send(make_C0630_BeginArenaFight.Make(_cid));
    }

    private core.FightReviewInfo.data GetFightReviewInfo(int _result)
    {
        // Builds the review from the current fields, so RecordArenaOpponent must have run for this
        // fight, and attackTeam and defenderTeam must not be null.
        core.FightReviewInfo.data factionInfo = new core.FightReviewInfo.data();

        factionInfo.refId = 100000;
        factionInfo.result = _result;    // 因为只用在服务器端所以无所谓，都重新设定

        // 攻击方
        factionInfo.challenger = new core.FightReviewInfo.factionSideInfo();
        // The challenger block copies the attacker's identity, level and guild fields, casts the
        // score to int, and takes power from the recorded team.
        factionInfo.challenger.cid = attackInfo.cid;
        factionInfo.challenger.name = attackInfo.name;
        factionInfo.challenger.score = (int)attackInfo.score;
        factionInfo.challenger.icon = attackInfo.icon;
        factionInfo.challenger.teamLevel = attackInfo.teamLevel;
        factionInfo.challenger.vipLv = attackInfo.vipLevel;
        factionInfo.challenger.guildName = attackInfo.guildName;
        factionInfo.challenger.serverId = attackInfo.serverId;
        factionInfo.challenger.power = attackTeam.GetTeamPower();

        // 防守方
        factionInfo.defender = new core.FightReviewInfo.factionSideInfo();
        // The defender block fills the same fields from defenderInfo and defenderTeam.
        factionInfo.defender.cid = defenderInfo.cid;
        factionInfo.defender.name = defenderInfo.name;
        factionInfo.defender.score = (int)defenderInfo.score;
        factionInfo.defender.icon = defenderInfo.icon;
        factionInfo.defender.teamLevel = defenderInfo.teamLevel;
        factionInfo.defender.vipLv = defenderInfo.vipLevel;
        factionInfo.defender.guildName = defenderInfo.guildName;
        factionInfo.defender.serverId = defenderInfo.serverId;
        factionInfo.defender.power = defenderTeam.GetTeamPower();

        // 伤害信息
        factionInfo.damageInfo = new core.SimpleFightReview.data();
        // Adds the damage items from GetDamageInfoList: the attacker's first, then the defender's.
        factionInfo.damageInfo.items.AddRange(GetDamageInfoList());

        return factionInfo;
    }

    //打竞技场结束提交成绩
    public void Send_SaveArenaFight(int _result, List<core.FightCheck.data> checks)
    {
        // The result is given to the result window before anything is sent, so it is set on both
        // branches.
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result;
        if (fightID != 0)
        {
            // With a fight id, the review and the check data go to the server, and
            // OnSaveArenaFight handles the reply.
            Launch.session.Send(make_C0610_SaveArenaFightReview.Make(fightID, GetFightReviewInfo(_result), checks));
        }
        else
        {
            // With no fight id the defender is marked as winner locally, and the result window
            // opens with zero rewards.
            Winner = FightGroupType.Defend;
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenArenaResultWindow(0, 0, 0,0);
        }
    }
    
    // 公会战提交成绩
    public void Send_CommitGuildWarFight(core.ProtoEnum.FightResult _result, List<core.FightCheck.data> _checks, List<core.TDMineInfo.tdCardInfo> hpInfoList)
    {
        fightResult = _result;
        // Maps ATTACKSUCCESS to 0 and any other result to 1, the same mapping used for the review
        // below. For example, DEFENDSUCCESS gives 1.
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1;
        // Sends the current fightID, the full review and the card hit points. The two-argument
        // overload below sends empty review data instead.
        Launch.session.Send(make_C0a3e_GuildWar_CommitFightRecord.Make(fightID, _result, GetFightReviewInfo(_result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1), _checks, hpInfoList));
    }

    // 荣耀竞技场提交成绩(根据竞技场类型发送相应协议)
    public void SendHonorArenaResult(int _result, List<core.FightCheck.data> checks)
    {
        // Like Send_SaveArenaFight, it sets the window's result before checking fightID.
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result;
        if (fightID != 0)
        {
            // 根据竞技场类型发相应协议
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == (int)core.ProtoEnum.WorldArenaType.NORMAL)
            {
                Session.session.Send(make_C170c_SaveGloryArenaFightReview.Make(fightID, GetFightReviewInfo(_result), checks));
            }
            else if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == (int)core.ProtoEnum.WorldArenaType.LOWLEVEL)
            {
                Session.session.Send(make_C1923_LowGloryArena_SaveFightReview.Make(fightID, GetFightReviewInfo(_result), checks));
            }
        }
        else
        {
            // Without a fight id, the window shows beginFightRank as both the old and the new
            // rank, with zero score and prize.
            Winner = FightGroupType.Defend;
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenHonorArena(0, Singleton<HonorArenaMgr>.Instance.beginFightRank, Singleton<HonorArenaMgr>.Instance.beginFightRank, 0, 0); 
        }
    }

    public void SendLadderArenaResult(core.ProtoEnum.FightResult _result, List<core.FightCheck.data> checks)
    {
        // fightResult is stored before sending, so the commit reply can use it in the damage
        // record.
        fightResult = _result;
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1;
        // The fight id is cast to int, and the current fightRound goes with it.
        Launch.session.Send(make_C0bb7_LadderArena_CommitRoundResult.Make((int)fightID, fightRound, _result, GetFightReviewInfo(_result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1), checks));
    }

    public void SendLadderArenaGiveUp()
    {
        // Closes the rival window and sets the giveUp flag before sending. fightResult is set to
        // DEFENDSUCCESS as a local loss.
        BaseWindowWrapper<TeamArenaRivalWindow>.Close();
        PluginSingleton<LadderArenaMgr>.Instance.giveUp = true;
        fightResult = core.ProtoEnum.FightResult.DEFENDSUCCESS;

        // S0bc2_GiveUpLadderArenaFight handles the reply.
        Launch.session.Send(make_C0bc2_LadderArena_GiveUp.Make((int)fightID));
    }
    //天空竞技场
    public void SendCommitSkyArenaFightResult(core.ProtoEnum.TJArenaFightResult _result, List<core.FightCheck.data> checks)
    {
        // ATTACK_WIN maps to 0 and any other sky arena result maps to 1. SkyArenaMgr keeps the raw
        // result.
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result == core.ProtoEnum.TJArenaFightResult.ATTACK_WIN ? 0 : 1;
        Singleton<SkyArenaMgr>.Instance.result = _result;
        // Unlike most commits, no review info is sent for the sky arena.
        Launch.session.Send(make_C0673_CommitTJArenaFightResult.Make(fightID, _result, checks));
    }



    /// <summary>
    /// Returns attacker entries first with camp 0, then defender entries with camp 1, each in
    /// dictionary enumeration order. For example, three attacker cards and two defender cards give
    /// five items, the first three with camp 0.
    /// </summary>
    public List<core.FightReviewItem.data> GetDamageInfoList()
    {
        List<core.FightReviewItem.data> damageList = new List<core.FightReviewItem.data>();
        foreach (DamageInfo damageInfo in Singleton<DungeonMgr>.Instance.attackerDamageList.Values)
        {
            damageList.Add(GetFightReviewItem(damageInfo, 0));
        }
        foreach (DamageInfo damageInfo in Singleton<DungeonMgr>.Instance.defenderDamageList.Values)
        {
            damageList.Add(GetFightReviewItem(damageInfo, 1));
        }
        return damageList;
    }
    
    /// <summary>
    /// Copies the card id, quality, star level and level, and uses resultValue as the damage. camp
    /// is 0 for the attacker and 1 for the defender.
    /// </summary>
    private core.FightReviewItem.data GetFightReviewItem(DamageInfo damageInfo, int camp)
    {
        return new core.FightReviewItem.data()
        {
            camp = camp,
            cardId = damageInfo.cardId,
            quality = damageInfo.cardInfo.quality,
            star = damageInfo.cardInfo.starLevel,
            level = damageInfo.cardInfo.level,
            damage = damageInfo.resultValue
        };
    }

	//公会塔防开启战斗
	public void Send_BeginTDPlunderFight(long _mercenarySid)
    {
		// The owner's cid and the mine id are taken from the SELF challenge mine, the same mine
		// the begin and commit handlers read.
		TDMineInfo tdMineInfo = PluginSingleton<GuildTDMgr>.Instance.GetChallengeMine(TDMapViewType.SELF);
		Launch.session.Send(make_C1221_GuildTD_BeginFight.Make(tdMineInfo.ownerInfo.cid, tdMineInfo.mineId, _mercenarySid));
	}
	
	//提交公会塔防战斗结果
	public void Send_CommitTDPlunderFightResult(core.ProtoEnum.FightResult _fightResult, List<core.FightCheck.data> _checks, List<core.TDMineInfo.tdCardInfo> _cardHpList)
    {
        // fightResult is stored so S1222_CommitTDFightResult can tell a win from a loss when the
        // reply arrives.
        fightResult = _fightResult;

		TDMineInfo tdMineInfo = PluginSingleton<GuildTDMgr>.Instance.GetChallengeMine(TDMapViewType.SELF);
        MercenaryCard mercenaryCard = PluginSingleton<CardTeamMgr>.Instance.guildTeam.IsExistMercenaryCard();
        // Sends 0 when the guild team has no mercenary card.
        long mercenaryId = mercenaryCard != null ? mercenaryCard.sId : 0;

        List<long> useList = new List<long>();
        // The battle cards, then the reserve cards, are added to the mine's useCards locally
        // before sending. Each commit adds to what is already there.
        useList.AddRange(PluginSingleton<CardTeamMgr>.Instance.guildTeam.GetBattle());
        useList.AddRange(PluginSingleton<CardTeamMgr>.Instance.guildTeam.GetReserve());
        tdMineInfo.useCards.AddRange(useList);

        // The hit-point list is wrapped in a tdCardList object for the message.
        core.TDMineInfo.tdCardList cardHpInfo = new core.TDMineInfo.tdCardList();
        cardHpInfo.cardHp.AddRange(_cardHpList);
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1;
        // Sends the fight id, the mine, the result mapped the same way as for the window, the
        // cards used, and the review.
        Launch.session.Send(make_C1222_GuildTD_CommitFightResult.Make(fightID, tdMineInfo.ownerInfo.cid,
			tdMineInfo.mineId, _fightResult, mercenaryId, useList, _checks, cardHpInfo, GetFightReviewInfo(_fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1)));
	}

    public void Send_C1508_JinBiaoSaiCommitFight(core.ProtoEnum.FightResult _fightResult, List<core.FightCheck.data> _checks)
    {
        // The JinBiaoSai commit sends no fight id; the server gets only the result, the checks and
        // the review.
        fightResult = _fightResult;
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1;
        Launch.session.Send(make_C1508_JinBiaoSaiCommitFight.Make(_fightResult, _checks, GetFightReviewInfo(_fightResult == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1)));
    }
	
    public void Send_BeginPlunderFight(int _id)
    {
        // The reply arrives in S0a32_BeginPlunderFight. The commit handler also calls this to
        // chain the next fight.
        Launch.session.Send(make_C0a32_GuildWar_BeginPlunderFight.Make(_id));
    }

    public void Send_CommitGuildWarFight(core.ProtoEnum.FightResult _result, List<core.FightCheck.data> _checks)
    {
       // Unlike the three-argument overload, this sends a new empty review and an empty hit-point
       // list, and leaves fightResult and the window's result unchanged.
       Launch.session.Send(make_C0a3e_GuildWar_CommitFightRecord.Make(fightID, _result, new core.FightReviewInfo.data(), _checks, new List<core.TDMineInfo.tdCardInfo>()));
    }

    public void Send_BeginSearchLadderOpponent(int _type)
    {
        // The type is stored before sending, because the commit and give-up handlers read it
        // later.
        ladderFightType = _type;
        Launch.session.Send(make_C0bb5_LadderArena_BeginSearch.Make(_type));
    }

    public void Send_BeginLadderArenaFight()
    {
        // Sends the fightID stored by the search handler, cast to int.
        Launch.session.Send(make_C0bb6_LadderArena_BeginFight.Make((int)fightID));
    }
     

     public void Send_BeginGuildFinalFight(long _guildId, int _serverId, long _playerId)
     {
         Launch.session.Send(make_C0a55_GuildFinals_BeginPVPFight.Make(_guildId, _serverId, _playerId));
     }

     public void Send_CommitGuildFinalFight(core.ProtoEnum.FightResult _result, int _killCount, List<core.FightCheck.data> _checks)
     {
         // The review's result maps ATTACKSUCCESS to 0 and anything else to 1. The kill count is
         // sent as given.
         Launch.session.Send(make_C0a56_GuildFinals_CommitPVPFight.Make(fightID, _result, _killCount, GetFightReviewInfo(_result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1), _checks));
     }
	 //开启关卡竞技场战斗协议
	  public void Send_RichRiskBeginFight()
    {
        // The reply arrives in S1744_BeginBarrierArenaFight.
        Launch.session.Send(make_C1744_RichRiskBeginFight.Make());
    }
	//关卡竞技场中断战斗协议
	public void Send_RichRiskCommitFight(int result)
    {
        // The reply arrives in S1745_CommitBarrierArenaFight.
        Launch.session.Send(make_C1745_RichRiskCommitFight.Make(result));
    }
	
	/// <summary>
	/// The opponent's cid and the chosen card ids go to the server. S2106_Balance_BeginFight then
	/// records teams from BalanceArenaMgr, not from these arguments.
	/// </summary>
	public void Send_Balance_BeginFight(int _type, long _defCid, List<int> _cardIDlist)
    {
        Session.session.Send(make_C2106_Balance_BeginFight.Make(_type, _defCid, _cardIDlist));
    }

    public void Send_Balance_CommitFight(core.ProtoEnum.FightResult _result, List<core.FightCheck.data> _checks)
    {
        // Sets the window's result with the same 0 and 1 mapping before sending the review.
        BaseWindowWrapper<ArenaResultWindow>.instance.result = _result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1;
        Launch.session.Send(make_C2107_Balance_CommitFight.Make(_result, _checks, GetFightReviewInfo(_result == core.ProtoEnum.FightResult.ATTACKSUCCESS ? 0 : 1)));
    }

    private void OnBeginGloryArenaFight(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_BeginGloryArenaFight.data data = _msg.GetPacketData<c2g.S_BeginGloryArenaFight.data>();

        switch (data.result)
        {
            case core.ProtoEnum.WorldServerResult.SUCCESS:
                // Looks up the defender's honor defence team with an extra true argument, and the
                // retry request uses the same team type.
                CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(data.defenderSid, data.defenderCid, TeamType.HONOR_DEFENSE,true);
                if (team != null)
                {
                    ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(data.defenderSid, data.defenderCid);
                    // The attacker side uses the honor arena info and the honor attack team, not
                    // the normal arena ones.
                    RecordArenaOpponent(data.fightId, Singleton<HonorArenaMgr>.Instance.playerHonorInfo, PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(),
                        PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                    RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                    IntoHonorArenaDungeon();
                }
                else
                {
                    Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(data.defenderSid, data.defenderCid, TeamType.HONOR_DEFENSE);
                    // Re-runs with the same packet once the data arrives. The rank line after this
                    // branch runs both now and on the re-run, so the rank taken last is kept.
                    EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ()=>{ OnBeginGloryArenaFight(_msg); }, true);
                }

                //记录开始战斗的时候的排名
                Singleton<HonorArenaMgr>.Instance.beginFightRank = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.rank;
                break;
            // Differs from the default case only by asking for fresh player info before showing
            // the same warning notice.
            case core.ProtoEnum.WorldServerResult.WAIT_LIST_SIZE_NOT_EQUAL:
                //刷新玩家信息
                Singleton<HonorArenaMgr>.Instance.SendGetGloryArenaPlayerInfo();
                GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.WARNING_POPUP);
                break;
            default:
                GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.WARNING_POPUP);
                break;
        }
    }

    /// <summary>
    /// 低级荣耀战开启战斗回包
    /// </summary>
    /// <param name="_msg"></param>
    private void S1922_LowGloryArena_BeginFight(CrystalNetClient.NetworkPacket _msg)
    {
        // Works like OnBeginGloryArenaFight, with the low-level refresh request in the mismatch
        // case.
        c2g.S_LowGloryArena_BeginFight.data data = _msg.GetPacketData<c2g.S_LowGloryArena_BeginFight.data>();

        switch (data.result)
        {
            case core.ProtoEnum.WorldServerResult.SUCCESS:
                CardTeamData team = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(data.defenderSid, data.defenderCid, TeamType.HONOR_DEFENSE, true);
                if (team != null)
                {
                    ArenaFightInfo otherPlayerInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(data.defenderSid, data.defenderCid);
                    // Records the same honor info and honor attack team as the glory begin
                    // handler.
                    RecordArenaOpponent(data.fightId, Singleton<HonorArenaMgr>.Instance.playerHonorInfo, PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam, PluginSingleton<GuildDonateMgr>.Instance.GetPVPAdditionSkillID(),
                        PluginSingleton<GuardianMgr>.Instance.battleGuardianInfo, otherPlayerInfo, team, otherPlayerInfo.pvpBuilding, otherPlayerInfo.guardianInfo);
                    

                    
                    RecordArenaOpponentHallow(PluginSingleton<HallowMgr>.Instance.skillIds, PluginSingleton<HallowMgr>.Instance.skillLevels, otherPlayerInfo.skillIds, otherPlayerInfo.skillLevels);

                    IntoHonorArenaDungeon();
                }
                else
                {
                    Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(data.defenderSid, data.defenderCid, TeamType.HONOR_DEFENSE);
                    // Re-runs with the same packet once the defender's data arrives.
                    EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, () => { S1922_LowGloryArena_BeginFight(_msg); }, true);
                }

                //记录开始战斗的时候的排名
                Singleton<HonorArenaMgr>.Instance.beginFightRank = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.rank;
                break;
            case core.ProtoEnum.WorldServerResult.WAIT_LIST_SIZE_NOT_EQUAL:
                //刷新玩家信息
               Singleton<HonorArenaMgr>.Instance.Send_C1921_LowGloryArena_GetPlayerInfo();
                GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.WARNING_POPUP);
                break;
            default:
                GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.WARNING_POPUP);
                break;
        }
    }

    /// <summary>
    /// 低级荣耀战提交战报回包
    /// </summary>
    /// <param name="_msg"></param>
    private void S1923_LowGloryArena_SaveFightReview(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_LowGloryArena_SaveFightReview.data data = _msg.GetPacketData<c2g.S_LowGloryArena_SaveFightReview.data>();
        // Clears fightID before checking the result, like the other save handlers.
        fightID = 0;
        if (data.result == core.ProtoEnum.WorldServerResult.SUCCESS)
        {
            // Shows beginFightRank as the rank before the fight and the reply's rank as the rank
            // after it.
            BaseWindowWrapper<ArenaResultWindow>.instance.OpenHonorArena(data.gcScore, Singleton<HonorArenaMgr>.Instance.beginFightRank, data.rank, data.prize, data.arenaScore);
        }
        else
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(data.result.ToString()), BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);
        }
    }
	
}
