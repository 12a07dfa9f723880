/*
 * Turns broadcast messages into battle setups. Each registered handler unpacks its object[]
 * payload by position, looks up the level's reference data, and builds the matching dungeon
 * object. It calls Init and usually InitExtraSkill on that object, stores it in
 * DungeonMgr.Instance.nextDungeon, and asks StageMgr to load the level's scene as
 * GameStage.Dungeon. Some handlers also set boss fields on CombatMgr first, and the team-fight
 * handlers drop cards whose recorded hit points are zero. Init must run before any message can
 * build a dungeon, and Clear removes the handlers; the return handlers load the city or guild
 * stage and queue an Action for when it starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using core;

/// <summary>
/// Holds no fields of its own; every result is written into other managers' singletons, so the
/// handlers can run in any order.
/// </summary>
public class DungeonCreatMgr : Singleton<DungeonCreatMgr>
{
    #region 初始化

    /// <summary>
    /// Call once before any of the messages below are sent, and pair it with Clear.
    /// </summary>
    public void Init()
    {
        InitMsg();
    }

    /// <summary>
    /// Undoes Init, after which none of the messages below build anything here.
    /// </summary>
    public void Clear()
    {
        DestoryMsg();
    }

    private void InitMsg()
    {
        // Message ids are given as cast integers, and each id maps to exactly one handler here and
        // one matching removal in DestoryMsg.
        Send.RegisterMsg((SendType)9, new BroadcastCallBack(OnCreatDungeon));
        Send.RegisterMsg((SendType)10, new BroadcastCallBack(OnCreatHardNormalDungeon));
        Send.RegisterMsg((SendType)13, new BroadcastCallBack(OnCreatBoss));
        Send.RegisterMsg((SendType)14, new BroadcastCallBack(OnCreatWorldBoss));
        Send.RegisterMsg((SendType)15, new BroadcastCallBack(OnCreatTrail));
        Send.RegisterMsg((SendType)16, new BroadcastCallBack(OnCreatEndless));
        Send.RegisterMsg((SendType)101, new BroadcastCallBack(OnCreatTeach));

        Send.RegisterMsg((SendType)17, new BroadcastCallBack(OnCreatElement));
        Send.RegisterMsg((SendType)19, new BroadcastCallBack(OnCreatGuildDungeon));

        Send.RegisterMsg((SendType)20, new BroadcastCallBack(OnCreatTDDefense));
        Send.RegisterMsg((SendType)21, new BroadcastCallBack(OnCreatTDAttack));

        Send.RegisterMsg((SendType)23, new BroadcastCallBack(OnCreatGuildBattlePve));
        Send.RegisterMsg((SendType)26, new BroadcastCallBack(OnCreatGuildFinalPveOne));
        Send.RegisterMsg((SendType)27, new BroadcastCallBack(OnCreatGuildFinalPveMore));

        Send.RegisterMsg((SendType)31, new BroadcastCallBack(OnCreatSearch));

        Send.RegisterMsg((SendType)11, new BroadcastCallBack(OnCreatArena));
        Send.RegisterMsg((SendType)28, new BroadcastCallBack(OnCreatHonorDungeon));

        Send.RegisterMsg((SendType)12, new BroadcastCallBack(OnCreatFriendArena));
        Send.RegisterMsg((SendType)18, new BroadcastCallBack(OnCreatManualArena));
        Send.RegisterMsg((SendType)24, new BroadcastCallBack(OnCreatGuildBattlePvp));
        Send.RegisterMsg((SendType)22, new BroadcastCallBack(OnCreatTourment));
        Send.RegisterMsg((SendType)29, new BroadcastCallBack(OnCreatLadderDungeon));
        Send.RegisterMsg((SendType)25, new BroadcastCallBack(OnCreatGuildFinalPvp));
        Send.RegisterMsg((SendType)30, new BroadcastCallBack(OnCreatBarrierArena));
        Send.RegisterMsg((SendType)32, new BroadcastCallBack(OnCreatBalanceDungeon));
        Send.RegisterMsg((SendType)33, new BroadcastCallBack(OnReturnCity));
        // Named id whose handler wraps OnReturnCity so that a level change can show after the city
        // loads.
        Send.RegisterMsg(SendType.MainWindowShowLevelChange, new BroadcastCallBack(OnReturnCityShowLevelChange));
        Send.RegisterMsg((SendType)34, new BroadcastCallBack(OnReturnGuild));
    }
    /// <summary>
    /// Removes the same set InitMsg adds, each with a new delegate over the same method; the order
    /// differs and is not relied on. A handler added to InitMsg needs its line here too, or it
    /// keeps receiving messages after Clear.
    /// </summary>
    private void DestoryMsg()
    {
        Send.UnregisterMsg((SendType)33, new BroadcastCallBack(OnReturnCity));
        Send.UnregisterMsg(SendType.MainWindowShowLevelChange, new BroadcastCallBack(OnReturnCityShowLevelChange));
        Send.UnregisterMsg((SendType)19, new BroadcastCallBack(OnCreatGuildDungeon));
        Send.UnregisterMsg((SendType)20, new BroadcastCallBack(OnCreatTDDefense));
        Send.UnregisterMsg((SendType)21, new BroadcastCallBack(OnCreatTDAttack));

        Send.UnregisterMsg((SendType)12, new BroadcastCallBack(OnCreatFriendArena));
        Send.UnregisterMsg((SendType)11, new BroadcastCallBack(OnCreatArena));
        Send.UnregisterMsg((SendType)13, new BroadcastCallBack(OnCreatBoss));
        Send.UnregisterMsg((SendType)14, new BroadcastCallBack(OnCreatWorldBoss));
        Send.UnregisterMsg((SendType)15, new BroadcastCallBack(OnCreatTrail));
        Send.UnregisterMsg((SendType)16, new BroadcastCallBack(OnCreatEndless));
        Send.UnregisterMsg((SendType)18, new BroadcastCallBack(OnCreatManualArena));
        Send.UnregisterMsg((SendType)17, new BroadcastCallBack(OnCreatElement));
        Send.UnregisterMsg((SendType)101, new BroadcastCallBack(OnCreatTeach));
        Send.UnregisterMsg((SendType)22, new BroadcastCallBack(OnCreatTourment));
        Send.UnregisterMsg((SendType)23, new BroadcastCallBack(OnCreatGuildBattlePve));
        Send.UnregisterMsg((SendType)24, new BroadcastCallBack(OnCreatGuildBattlePvp));
        Send.UnregisterMsg((SendType)26, new BroadcastCallBack(OnCreatGuildFinalPveOne));
        Send.UnregisterMsg((SendType)27, new BroadcastCallBack(OnCreatGuildFinalPveMore));
        Send.UnregisterMsg((SendType)25, new BroadcastCallBack(OnCreatGuildFinalPvp));
        Send.UnregisterMsg((SendType)28, new BroadcastCallBack(OnCreatHonorDungeon));
        Send.UnregisterMsg((SendType)29, new BroadcastCallBack(OnCreatLadderDungeon));
        Send.UnregisterMsg((SendType)10, new BroadcastCallBack(OnCreatHardNormalDungeon));
        Send.UnregisterMsg((SendType)30, new BroadcastCallBack(OnCreatBarrierArena));
        Send.UnregisterMsg((SendType)32, new BroadcastCallBack(OnCreatBalanceDungeon));
        Send.UnregisterMsg((SendType)31, new BroadcastCallBack(OnCreatSearch));
        Send.UnregisterMsg((SendType)9, new BroadcastCallBack(OnCreatDungeon));
        Send.UnregisterMsg((SendType)34, new BroadcastCallBack(OnReturnGuild));
    }

    #endregion 初始化

    #region 普通副本

    /// <summary>
    /// The caller passes the RefLevel object itself in _params[0], so no table lookup happens here;
    /// that one level supplies the positions, the extra skills and the scene name.
    /// </summary>
    private void OnCreatDungeon(object[] _params)
    {
        RefLevel _level = (RefLevel)_params[0];

        NormalDungeon _dungeon = new NormalDungeon();
        _dungeon.Init(_level.LevelID, _level.StaticPos, _level.BirthPos);
        _dungeon.InitExtraSkill(_level);

        // Assigned before LoadStage, so the new dungeon is already in place when the scene load
        // starts; the same order holds in every handler below.
        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _level.SceneName, false);
    }

    #endregion

    #region 困难副本

    /// <summary>
    /// Same steps as OnCreatDungeon; only the dungeon type built differs.
    /// </summary>
    private void OnCreatHardNormalDungeon(object[] _params)
    {
        RefLevel _level = (RefLevel)_params[0];

        HardNormalDungeon _dungeon = new HardNormalDungeon();
        _dungeon.Init(_level.LevelID, _level.StaticPos, _level.BirthPos);
        _dungeon.InitExtraSkill(_level);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _level.SceneName, false);
    }

    #endregion

    #region 竞技场副本

    /// <summary>
    /// Payload layout shared by the arena handlers: [0] own CardTeamData, [1] its
    /// RefGuildBuildingLevel, [2] opponent CardTeamData, [3] the opponent's RefGuildBuildingLevel.
    /// </summary>
    private void OnCreatArena(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        // A fixed level id is used for positions, extra skills and scene, whatever the payload
        // holds.
        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        // Only recordBattle, recordReserve and recordReservePos of each team go in, own side
        // first. The lists are passed as they are, without the dead-card filtering done in
        // OnCreatGuildBattlePvp.
        ArenaDungeon _arena = new ArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

       StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a BarrierArenaDungeon.
    /// </summary>
    private void OnCreatBarrierArena(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        BarrierArenaDungeon _arena = new BarrierArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a GuildFinalPvpDungeon.
    /// </summary>
    private void OnCreatGuildFinalPvp(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        GuildFinalPvpDungeon _arena = new GuildFinalPvpDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a HonorArenaDungeon.
    /// </summary>
    private void OnCreatHonorDungeon(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        HonorArenaDungeon _arena = new HonorArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    //天梯场景副本
    private void OnCreatLadderDungeon(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];
        // Only this arena variant reads a fifth entry, a boxed int, which goes to the constructor
        // as its last argument.
        int _ladderId = (int)_params[4];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        LadderArenaDungeon _arena = new LadderArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel, _ladderId);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a TournamentDungeon.
    /// </summary>
    private void OnCreatTourment(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        TournamentDungeon _arena = new TournamentDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Extends the arena payload with a level id and the opponent's hit points, and refills each
    /// side's battle slots from its reserve once dead cards are taken out.
    /// </summary>
    private void OnCreatGuildBattlePvp(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];
        // The new lists copy the references, so the nulling and removals below leave the
        // CardTeamData lists unchanged.
        var _battleTeamCards = new List<CardInfo>(_battleTeam.recordBattle);
        var _battleReserveTeamCards = new List<CardInfo>(_battleTeam.recordReserve);
        var _reserveTeamCards = new List<CardInfo>(_reserveTeam.recordBattle);
        var _reserveReserveTeamCards = new List<CardInfo>(_reserveTeam.recordReserve);
        // Unlike the other team fights, the level comes from the payload; _params[5] maps an
        // opponent card's sId to its recorded hit points.
        int _dungeonId = (int)_params[4];
        var _hpInfo = (Dictionary<long, TDMineInfo.tdCardInfo>)_params[5];

        

        RefLevel _refLevel = RefLevel.GetRefLevel(_dungeonId);

        // The first null pass makes the counts taken next reflect only real cards.
        _battleTeamCards.RemoveAll(_card => _card == null);
        _battleReserveTeamCards.RemoveAll(_card => _card == null);
        _reserveTeamCards.RemoveAll(_card => _card == null);
        _reserveReserveTeamCards.RemoveAll(_card => _card == null);

        // Slot counts are taken before dead cards go; they decide how many cards each side's
        // battle list gets back below.
        int battleTeamCount = _battleTeamCards.Count;
        int reserveTeamCount = _reserveTeamCards.Count;

        // Own cards are checked against GuildWarMgr's teamHpList and opponent cards against
        // _hpInfo.
        RemoveDeadCard(_battleTeamCards, PluginSingleton<GuildWarMgr>.Instance.teamHpList);
        RemoveDeadCard(_battleReserveTeamCards, PluginSingleton<GuildWarMgr>.Instance.teamHpList);
        RemoveDeadCard(_reserveTeamCards, _hpInfo);
        RemoveDeadCard(_reserveReserveTeamCards, _hpInfo);

        // RemoveDeadCard only nulls entries, so a second pass is needed to drop the dead.
        _battleTeamCards.RemoveAll(_card => _card == null);
        _battleReserveTeamCards.RemoveAll(_card => _card == null);
        _reserveTeamCards.RemoveAll(_card => _card == null);
        _reserveReserveTeamCards.RemoveAll(_card => _card == null);


        // Battle cards followed by reserves form one queue, so reserves move forward into freed
        // slots.
        List<CardInfo> _allBattleCards = new List<CardInfo>();
        _allBattleCards.AddRange(_battleTeamCards);
        _allBattleCards.AddRange(_battleReserveTeamCards);

        List<CardInfo> _realBattleCards = new List<CardInfo>();
        List<CardInfo> _realReserveCards = new List<CardInfo>();
        // Example: battle [A,B,C] and reserve [D,E] give battleTeamCount 3. If B has curHp 0, the
        // queue is [A,C,D,E], so battle becomes [A,C,D] and reserve [E].
        for (int i = 0; i < _allBattleCards.Count; ++i)
        {
            if (i < battleTeamCount)
            {
                _realBattleCards.Add(_allBattleCards[i]);
            }
            else
            {
                _realReserveCards.Add(_allBattleCards[i]);
            }
        }

        // Same refill for the opponent, limited by reserveTeamCount.
        List<CardInfo> _allReserveCards = new List<CardInfo>();
        _allReserveCards.AddRange(_reserveTeamCards);
        _allReserveCards.AddRange(_reserveReserveTeamCards);

        List<CardInfo> _realReserveBattleCards = new List<CardInfo>();
        List<CardInfo> _realReserveReserveCards = new List<CardInfo>();
        for (int i = 0; i < _allReserveCards.Count; ++i)
        {
            if (i < reserveTeamCount)
            {
                _realReserveBattleCards.Add(_allReserveCards[i]);
            }
            else
            {
                _realReserveReserveCards.Add(_allReserveCards[i]);
            }
        }

        // Each team's recordReservePos is passed as it was, and _hpInfo goes to the dungeon as
        // well.
        GuildBattlePvpDungeon _arena = new GuildBattlePvpDungeon(_realBattleCards, _realReserveCards, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _realReserveBattleCards, _realReserveReserveCards, _reserveTeam.recordReservePos, _reserveBuildingLevel, _hpInfo);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// 移除已经死亡的卡片
    /// </summary>
    private void RemoveDeadCard(List<CardInfo> cardInfoList, Dictionary<long, core.TDMineInfo.tdCardInfo> hpInfoList)
    {
        // Entries are set to null rather than removed, so the index stays valid and the list
        // length is unchanged; callers strip the nulls afterwards.
        for (int i = 0; i < cardInfoList.Count; ++i)
        {
            var curCard = cardInfoList[i];
            if (curCard == null)
            {
                continue;
            }

            core.TDMineInfo.tdCardInfo curHpInfo = null;
            // A card with no entry in hpInfoList is kept, since only a found record with curHp
            // exactly 0 marks it dead.
            hpInfoList.TryGetValue(curCard.sId, out curHpInfo);
            if (curHpInfo == null)
            {
                continue;
            }

            if (curHpInfo.curHp == 0)
            {
                cardInfoList[i] = null;
            }
        }
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a FriendArenaDungeon.
    /// </summary>
    private void OnCreatFriendArena(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        FriendArenaDungeon _arena = new FriendArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    #endregion

    #region Boss副本

    /// <summary>
    /// Payload: boss id, then this player's damage and rank as boxed ints. The level comes from
    /// RefBossLevel instead of RefLevel, and InitExtraSkill is not called.
    /// </summary>
    private void OnCreatBoss(object[] _params)
    {
        int _bossID = (int)_params[0];
        int myDamage = (int)_params[1];
        int myRank = (int)_params[2];

        RefBossLevel _bossLevel = RefBossLevel.GetRefBossLevel(_bossID);
        BossDungeon _dungeon = new BossDungeon(myDamage, myRank);
        _dungeon.Init(_bossLevel.ID, _bossLevel.StaticPos, _bossLevel.BirthPos);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _bossLevel.SceneName, false);
    }

    #endregion

    #region 世界Boss

    private void OnCreatWorldBoss(object[] _params)
    {
        int _bossID = (int)_params[0];
        // _params[1] must be a boxed float, because unboxing another numeric type into float
        // throws InvalidCastException.
        float currentHP = (float)_params[1];

        RefWorldBoss _refWorldBoss = RefWorldBoss.GetWorldBoss(_bossID);

        WorldBossDungeon _dungeon = new WorldBossDungeon(currentHP);
        _dungeon.Init(_refWorldBoss.ID, _refWorldBoss.StaticPos, _refWorldBoss.BirthPos);

        DungeonMgr.Instance.nextDungeon = _dungeon;
        // Both CombatMgr fields are set before loading; bossLevel falls back to 1 when
        // WorldBossMgr holds no worldBossInfo.
        Singleton<CombatMgr>.Instance.bossRefID = _refWorldBoss.BOSSID;
        Singleton<CombatMgr>.Instance.bossLevel = (Singleton<WorldBossMgr>.Instance.worldBossInfo == null ?1 : Singleton<WorldBossMgr>.Instance.worldBossInfo.bossGrade);
        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refWorldBoss.SceneName, false);
    }

    #endregion

    #region 试炼副本

    private void OnCreatTrail(object[] _params)
    {
        int _levelID = (int)_params[0];
        // _params[1] must be a boxed int, which is then cast to the enum.
        TrialLevelType trialType = (TrialLevelType)((int)_params[1]);

        RefLevel _trialLevel = RefLevel.GetRefLevel(_levelID);

        // Declared as TrailExpDungeon, so TrailGoldDungeon must derive from it; any type other
        // than Trial_Exp gets the gold variant.
        TrailExpDungeon _dungeon;
        if (trialType == TrialLevelType.Trial_Exp)
        {
            _dungeon = new TrailExpDungeon();
        }
        else
        {
            _dungeon = new TrailGoldDungeon();
        }

        _dungeon.Init(_trialLevel.LevelID, _trialLevel.StaticPos, _trialLevel.BirthPos);
        _dungeon.InitExtraSkill(_trialLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _trialLevel.SceneName, false);
    }

    #region 家族战副本

    /// <summary>
    /// Only the level id is read from the payload; CombatMgr's bossRefID comes from that level
    /// before the dungeon is built.
    /// </summary>
    private void OnCreatGuildBattlePve(object[] _params)
    {
        int _levelID = (int)_params[0];

        RefLevel _battleLevel = RefLevel.GetRefLevel(_levelID);
        Singleton<CombatMgr>.Instance.bossRefID = _battleLevel.BossID;
        GuildBattlePveDungeon _dungeon = new GuildBattlePveDungeon();
        _dungeon.Init(_battleLevel.LevelID, _battleLevel.StaticPos, _battleLevel.BirthPos);
        _dungeon.InitExtraSkill(_battleLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _battleLevel.SceneName, false);
    }

    /// <summary>
    /// Same steps as OnCreatGuildBattlePve, building a GuildFinalPveOne.
    /// </summary>
    private void OnCreatGuildFinalPveOne(object[] _params)
    {
        int _levelID = (int)_params[0];

        RefLevel _battleLevel = RefLevel.GetRefLevel(_levelID);
        Singleton<CombatMgr>.Instance.bossRefID = _battleLevel.BossID;
        GuildFinalPveOne _dungeon = new GuildFinalPveOne();
        _dungeon.Init(_battleLevel.LevelID, _battleLevel.StaticPos, _battleLevel.BirthPos);
        _dungeon.InitExtraSkill(_battleLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _battleLevel.SceneName, false);
    }

    /// <summary>
    /// Same steps as OnCreatGuildBattlePve, building a GuildFinalPveMore.
    /// </summary>
    private void OnCreatGuildFinalPveMore(object[] _params)
    {
        int _levelID = (int)_params[0];

        RefLevel _battleLevel = RefLevel.GetRefLevel(_levelID);
        Singleton<CombatMgr>.Instance.bossRefID = _battleLevel.BossID;
        GuildFinalPveMore _dungeon = new GuildFinalPveMore();
        _dungeon.Init(_battleLevel.LevelID, _battleLevel.StaticPos, _battleLevel.BirthPos);
        _dungeon.InitExtraSkill(_battleLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _battleLevel.SceneName, false);
    }

    #endregion

    #endregion

    #region 无尽之塔

    /// <summary>
    /// Builds a tower fight from one of two tables, chosen by the entrance type in _params[1];
    /// _params[0] is an id in that table.
    /// </summary>
    private void OnCreatEndless(object[] _params)
    {
        int _levelID = (int)_params[0];
        TowerEntranceType entranceType = (TowerEntranceType)_params[1];

        // Only TE_Challenge reads RefEndlessLevel; every other entrance type goes to the
        // RefLevelTower branch.
        if (entranceType == TowerEntranceType.TE_Challenge)
        {
            RefEndlessLevel _level = RefEndlessLevel.GetRef(_levelID);
            // An unknown id ends the handler quietly: no dungeon is stored and no stage is loaded.
            if (_level == null)
                return;

            RefLevel _refLevel = RefLevel.GetRefLevel(_level.LevelID);
            EndlessDungeon _dungeon;

            // The endless type picks the dungeon subclass, and any type not listed builds a
            // CombinationDungeon.
            EndlessType endlessType = RefEndlessLevel.GetEndlessType(_level.ID, _level.Group);

            switch (endlessType)
            {
                case EndlessType.ET_Curse: // 诅咒彩笔仙
                    _dungeon = new CurseDungeon();
                    break;
                case EndlessType.ET_Hunt: // 森林巡猎
                    _dungeon = new HuntDungeon();
                    break;
                case EndlessType.ET_Gender: // 单性别
                    _dungeon = new GenderDungeon();
                    break;
                case EndlessType.ET_Protect://狂暴保护
                    _dungeon = new ProtectDungeon();
                    break;
                default:
                    _dungeon = new CombinationDungeon();
                    break;
            }

            _dungeon.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
            _dungeon.InitExtraSkill(_refLevel);
            // Conditions are applied after Init and InitExtraSkill, tagged with TE_Challenge.
            _dungeon.SetCondition(_level.ConditionIDList, TowerEntranceType.TE_Challenge);
            DungeonMgr.Instance.nextDungeon = _dungeon;

            Singleton<CombatMgr>.Instance.bossRefID = _refLevel.BossID;
            // bossLevel changes only when the level has a boss id and its card data is found;
            // otherwise CombatMgr keeps the bossLevel it already had.
            if (_refLevel.BossID != 0)
            {
                var bossRed = RefCard.GetCardData(Singleton<CombatMgr>.Instance.bossRefID);
                if (bossRed != null)
                {
                    Singleton<CombatMgr>.Instance.bossLevel = bossRed.CardLevel;
                }
            }
            Singleton<CombatMgr>.Instance.isEndlessBoss = _level.IsBoss;

            // Both tower flags come from the endless table entry, by its ID and Group.
            Singleton<CombatMgr>.Instance.isEndLessSingular = RefEndlessLevel.GetIsSingular(_level.ID, _level.Group);

            StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
        }
        else
        {
            // Same steps with RefLevelTower, except the dungeon is always a CombinationDungeon,
            // its conditions are tagged TE_HardChallenge, and bossLevel is left untouched.
            RefLevelTower _level = RefLevelTower.GetRef(_levelID);
            if (_level == null)
                return;

            RefLevel _refLevel = RefLevel.GetRefLevel(_level.LevelID);
            EndlessDungeon _dungeon;

            EndlessType endlessType = RefLevelTower.GetEndlessType(_level.ID, _level.Group);

            _dungeon = new CombinationDungeon();

            _dungeon.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
            _dungeon.InitExtraSkill(_refLevel);
            _dungeon.SetCondition(_level.ConditionIDList, TowerEntranceType.TE_HardChallenge);
            DungeonMgr.Instance.nextDungeon = _dungeon;

            Singleton<CombatMgr>.Instance.bossRefID = _refLevel.BossID;
            Singleton<CombatMgr>.Instance.isEndlessBoss = _level.IsBoss;

            Singleton<CombatMgr>.Instance.isEndLessSingular = RefLevelTower.GetIsSingular(_level.ID, _level.Group);

            StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
        }
    }

    #endregion

    #region 教学副本

    /// <summary>
    /// The statistics string is sent before the level lookup, so it is reported even when the level
    /// is missing and the handler returns.
    /// </summary>
    private void OnCreatTeach(object[] _params)
    {
        // Fields are joined with ';' after a fixed leading field: user id, selected server, then
        // server name.
        string userInfo = string.Format("16;{0};{1};{2}",
                Singleton<Account_ThirdPlatform>.Instance.UserID, 
                Singleton<LoginMgr>.Instance.selectServer, 
                Singleton<LoginMgr>.Instance.serverName);
        PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(userInfo);
        int _levelID = (int)_params[0];
        // The teach id goes to the TeachDungeon constructor; a missing level ends the handler
        // without loading anything.
        int _teachID = (int)_params[1];
        
        RefLevel _teachLevel = RefLevel.GetRefLevel(_levelID);
        if (_teachLevel == null)
            return;

        TeachDungeon _dungeon = new TeachDungeon(_teachID);
        _dungeon.Init(_teachLevel.LevelID, _teachLevel.StaticPos, _teachLevel.BirthPos);
        _dungeon.InitExtraSkill(_teachLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _teachLevel.SceneName, false);
    }

    #endregion

    #region 手动竞技场

    private void OnCreatManualArena(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        ManualArenaDungeon _arena = new ManualArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    #endregion

    #region 元素降临

    /// <summary>
    /// Same steps as OnCreatDungeon; the payload carries the RefLevel object itself.
    /// </summary>
    private void OnCreatElement(object[] _params)
    {
        RefLevel _refLevel = (RefLevel)_params[0];
        ElementDungeon _element = new ElementDungeon();
        _element.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _element.InitExtraSkill(_refLevel);
        DungeonMgr.Instance.nextDungeon = _element;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    #endregion

    #region 家族副本

    /// <summary>
    /// Payload: level id, a bool choosing the battle type, and the mob list passed to the dungeon;
    /// the list also picks the birth point.
    /// </summary>
    private void OnCreatGuildDungeon(object[] _params)
    {
        int _levelID = (int)_params[0];
        bool _isLoadOriginSupplyList = (bool)_params[1];
        List<GuildLevelMobInfo> _originSupplyList = (List<GuildLevelMobInfo>)_params[2];

        RefLevel _refLevel = RefLevel.GetRefLevel(_levelID);
        // true gives GUILD_SUPPLY and false gives SEARCH.
        BattleType _battleType = _isLoadOriginSupplyList ? BattleType.GUILD_SUPPLY : BattleType.SEARCH;

        // BirthPos may hold several spawn points separated by ';'. A single entry is used as is;
        // otherwise the lowest refresh Group among living mobs picks one.
        string[] _birthPosStr = _refLevel.BirthPos.Split(';');
        string _birthPos = string.Empty;
        if (_birthPosStr.Length == 1)
        {
            _birthPos = _birthPosStr[0];
        }
        else
        {
            // 100 is the starting value for the minimum; if no mob is alive it stays 100, which is
            // out of range and falls back to the first point.
            int _posNum = 100;
            // _originSupplyList must be non-null whenever BirthPos has more than one entry, since
            // only this loop reads its Count.
            for (int i = 0; i < _originSupplyList.Count; i++)
            {
                GuildLevelMobInfo _mobInfo = _originSupplyList[i];
                if (_mobInfo == null)
                    continue;

                if (_mobInfo.curHp == 0)
                    continue;

                _posNum = Mathf.Min(_mobInfo.refreshData.Group, _posNum);
                
            }

            // Clamped to at least 1 so the index below is never negative.
            _posNum = Mathf.Max(_posNum , 1);

            // Example: BirthPos "a;b;c" with living mobs in Groups 3 and 2 gives _posNum 2 and the
            // point "b"; a Group of 5 would be out of range and give "a".
            _birthPos = _posNum - 1 < _birthPosStr.Length ? _birthPosStr[_posNum - 1] : _birthPosStr[0];
        }

        Singleton<CombatMgr>.Instance.bossRefID = _refLevel.BossID;
        GuildDungeon _dungeon = new GuildDungeon(_battleType, _originSupplyList);
        // The computed _birthPos replaces the level's own BirthPos.
        _dungeon.Init(_refLevel.LevelID, _refLevel.StaticPos, _birthPos);
        _dungeon.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    #endregion

    #region 家族副本（探险家）挑战藏宝洞

    private void OnCreatTDDefense(object[] _params)
    {
        var _level = (RefTDMine)_params[0];
        // Needs at least three entries, because only recordBattle of teams 0, 1 and 2 is passed
        // on.
        var _teamCards = (CardTeamData[])_params[1];   // 防守队伍               

        // A null mine logs an error and stops before any state changes.
        if (_level == null)
        {
            Debug.LogError("矿洞信息为空，无法正常开始");
            return;
        }
        // The mine id is recorded before the dungeon is built.
        PluginSingleton<GuildTDMgr>.Instance.lastRefMineId = _level.ID;

        RefLevel refLevel = RefLevel.GetRefLevel(_level.Level);
       
        DefenseTDDungeon _tdCardInfo = new DefenseTDDungeon(_level.Gate, _teamCards[0].recordBattle, _teamCards[1].recordBattle, _teamCards[2].recordBattle, _level.ID);
        _tdCardInfo.Init(refLevel.LevelID, refLevel.StaticPos, refLevel.BirthPos);
        _tdCardInfo.InitExtraSkill(refLevel);

        DungeonMgr.Instance.nextDungeon = _tdCardInfo;
        // The combat window is opened before the stage load starts.
        WindowManager.Instance.OpenAndRecordAllOpen<TDCombatWindow>();
        StageMgr.Instance.LoadStage(GameStage.Dungeon, refLevel.SceneName, false);
    }

    /// <summary>
    /// 探险家 攻打矿洞
    /// </summary>
    /// <param name="_params"></param>
    private void OnCreatTDAttack(object[] _params)
    {
        // Payload layout: [0] and [1] own battle and reserve cards, [2] own building level, [3] to
        // [5] opponent battle, reserve and order cards, [6] opponent building level, and [7] hit
        // points keyed by card sId. Each list is copied, so the caller's lists are not modified.
        var _ourSelf_battleCards = new List<CardInfo>((List<CardInfo>)_params[0]);
        var _ourSelf_reserveCards = new List<CardInfo>((List<CardInfo>)_params[1]);
        var _ourSelf_refBattleBuildinLv = (RefGuildBuildingLevel)_params[2];
        var _other_battleCards = new List<CardInfo>((List<CardInfo>)_params[3]);
        var _other_reserveCards = new List<CardInfo>((List<CardInfo>)_params[4]);
        var _other_order = new List<CardInfo>((List<CardInfo>)_params[5]);
        var _other_refBattleBuildinLv = (RefGuildBuildingLevel)_params[6];
        var _hpInfo = (Dictionary<long, TDDfenceHp>)_params[7];

        // A fixed level id supplies the positions, extra skills and scene.
        var _level = RefLevel.GetRefLevel(70011);
                
        // Each opponent list is handled the same way as RemoveDeadCard does: a card is set to null
        // only when its hit-point record exists and curHp is 0. A card with no record stays in.
        for(int i = 0; i < _other_battleCards.Count; ++i)
        {
            var curCard = _other_battleCards[i];
            if (curCard == null)
            {
                continue;
            }

            TDDfenceHp curHpInfo = null;
            _hpInfo.TryGetValue(curCard.sId, out curHpInfo);
            if (curHpInfo == null)
            {
                continue;
            }

            if (curHpInfo == null || curHpInfo.curHp == 0)
            {
                _other_battleCards[i] = null;
            }
        }

        for (int i = 0; i < _other_reserveCards.Count; ++i)
        {
            var curCard = _other_reserveCards[i];
            if (curCard == null)
            {
                continue;
            }

            TDDfenceHp curHpInfo = null;
            _hpInfo.TryGetValue(curCard.sId, out curHpInfo);
            if (curHpInfo == null)
            {
                continue;
            }

            if (curHpInfo == null ||  curHpInfo.curHp == 0)
            {
                _other_reserveCards[i] = null;
            }
        }

        for (int i = 0; i < _other_order.Count; ++i)
        {
            var curCard = _other_order[i];
            if (curCard == null)
            {
                continue;
            }

            TDDfenceHp curHpInfo = null;
            _hpInfo.TryGetValue(curCard.sId, out curHpInfo);
            if (curHpInfo == null)
            {
                continue;
            }

            if (curHpInfo.curHp == 0)
            {
                _other_order[i] = null;
            }
        }
        
        // Predicate drops the nulled dead cards and any nulls that came in the payload.
        _other_battleCards.RemoveAll(Predicate);
        _other_reserveCards.RemoveAll(Predicate);
        _other_order.RemoveAll(Predicate);

        // The own spawn point depends on which opponent list still has cards: pos_100 for battle
        // cards, pos_200 for reserves only, pos_300 for the order list only.
        string ourPos = "pos_100"; 
        if (_other_battleCards.Count > 0)
        {
            ourPos = "pos_100";
        }      
        else if (_other_reserveCards.Count > 0)
        {
            ourPos = "pos_200";
        }
        else if (_other_order.Count > 0)
        {
            ourPos = "pos_300";
        }
        else
        {
            // With every opponent card dead, a message shows and no dungeon is built or loaded.
            GameMessage.ShowMessage("MineCannotFight");
            return;
        }

        AttackTDDungeon _temp_TDInfo = new AttackTDDungeon(_ourSelf_battleCards, _ourSelf_reserveCards, _ourSelf_refBattleBuildinLv, 
            _other_battleCards, _other_reserveCards, _other_order, _other_refBattleBuildinLv, _hpInfo);
        // ourPos replaces the level's BirthPos.
        _temp_TDInfo.Init(_level.LevelID, _level.StaticPos, ourPos);
        _temp_TDInfo.InitExtraSkill(_level);
        DungeonMgr.Instance.nextDungeon = _temp_TDInfo;
        StageMgr.Instance.LoadStage(GameStage.Dungeon, _level.SceneName, false);
    }


    /// <summary>
    /// Used as a method group by List.RemoveAll and true only for null entries.
    /// </summary>
    protected bool Predicate(CardInfo _card)
    {
        return _card == null;
    }
    #endregion

    #region 探险家 搜寻副本

    /// <summary>
    /// Payload: level id, the mob list, then this player's damage and rank as boxed ints; all but
    /// the level id go to the SearchDungeon constructor.
    /// </summary>
    private void OnCreatSearch(object[] _params)
    {
        int _levelID = (int)_params[0];
        List<GuildLevelMobInfo> originSearchList = (List<GuildLevelMobInfo>)_params[1];
        int myDamage = (int)_params[2];
        int myRank = (int)_params[3];
        RefLevel _refLevel = RefLevel.GetRefLevel(_levelID);

        Singleton<CombatMgr>.Instance.bossRefID = _refLevel.BossID;
        SearchDungeon _dungeon = new SearchDungeon(originSearchList, myDamage, myRank);
        _dungeon.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _dungeon.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _dungeon;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    /// <summary>
    /// Same payload and steps as OnCreatArena, building a BalanceArenaDungeon.
    /// </summary>
    private void OnCreatBalanceDungeon(object[] _params)
    {
        CardTeamData _battleTeam = (CardTeamData)_params[0];
        RefGuildBuildingLevel _battleBuildingLevel = (RefGuildBuildingLevel)_params[1];
        CardTeamData _reserveTeam = (CardTeamData)_params[2];
        RefGuildBuildingLevel _reserveBuildingLevel = (RefGuildBuildingLevel)_params[3];

        RefLevel _refLevel = RefLevel.GetRefLevel(100000);

        BalanceArenaDungeon _arena = new BalanceArenaDungeon(_battleTeam.recordBattle, _battleTeam.recordReserve, _battleTeam.recordReservePos, _battleBuildingLevel,
                                                _reserveTeam.recordBattle, _reserveTeam.recordReserve, _reserveTeam.recordReservePos, _reserveBuildingLevel);
        _arena.Init(_refLevel.LevelID, _refLevel.StaticPos, _refLevel.BirthPos);
        _arena.InitExtraSkill(_refLevel);

        DungeonMgr.Instance.nextDungeon = _arena;

        StageMgr.Instance.LoadStage(GameStage.Dungeon, _refLevel.SceneName, false);
    }

    #endregion

    #region 添加好友

    /// <summary>
    /// Loads the city stage and sets the Action in _params[0], if one is given, to run when the
    /// city starts.
    /// </summary>
    private void OnReturnCity(object[] _params)
    {
        // While a hired friend entry is selected, the callback is wrapped so that the add-friend
        // prompt follows it; a null Action is skipped in that wrapper.
        if (PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo != null)
        {
            CityStage.OnStartCity = () =>
                {
                    if (_params.Length > 0)
                    {
                        Action action = (Action)_params[0];
                        if (action != null)
                            action();
                    }
                    ShowAddFriendTip();
                };
        }
        else
        {
            // Without a hired friend and with no Action given, CityStage.OnStartCity is not
            // changed here and keeps its earlier value.
            if (_params.Length > 0)
            {
                CityStage.OnStartCity = (Action)_params[0];
            }
        }
        StageMgr.Instance.LoadStage(GameStage.City, "TileSet097_Prefab00", false); //返回城市
    }

    /// <summary>
    /// Back to the city as OnReturnCity; after the Action given, a team level change that came
    /// during the fight (while the main window, which shows one, was closed) shows.
    /// </summary>
    private void OnReturnCityShowLevelChange(object[] _params)
    {
        // Any Action given is run first and the level-change window second, both inside one new
        // Action.
        Action open = _params.Length > 0 ? (Action)_params[0] : null;
        // OnReturnCity always receives a one-element array here, so its _params.Length check
        // always passes.
        OnReturnCity(new object[] { new Action(() =>
        {
            if (open != null)
                open();
            // The window opens only while PlayerInforMgr's levelChange flag is set when the city
            // starts.
            if (PluginSingleton<PlayerInforMgr>.Instance.levelChange)
                BaseWindowWrapper<LevelUpWindow>.instance.OpenLevelChangeWindow(UnityEngineExtends.DoNothing);
        }) });
    }

    /// <summary>
    /// Same as OnReturnCity for the guild stage, with no add-friend step; with no Action given,
    /// GuildStage.OnStartGuild keeps its earlier value.
    /// </summary>
    private void OnReturnGuild(object[] _params)
    {
        if (_params.Length > 0)
        {
            GuildStage.OnStartGuild = (Action)_params[0];
        }
        StageMgr.Instance.LoadStage(GameStage.Guild, "TileSet098_Prefab00", false);
    }

    /// <summary>
    /// Runs when the city starts, so it checks the selected hired friend again at that time.
    /// </summary>
    private void ShowAddFriendTip()
    {
        if (PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo == null)    //如果已经为空，就不继续下面的逻辑
        {
            return;
        }
        // No prompt is shown for someone who is already a friend, and the selection is then left
        // as it is.
        if (PluginSingleton<FriendMgr>.Instance.IsFriend(PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo.cid))
        {
            return;
        }
        // The localized text takes the friend's name as {0} and level as {1}.
        var tempContent = string.Format(GameMessage.GetLang("AddFriendCard"), PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo.friendName, PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo.level);

        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tempContent,
            GameMessage.GetLang("FriendLeader_ApplyFriend_Cancel"),
            GameMessage.GetLang("FriendLeader_ApplyFriend_Sure"), () =>
                                          {
                                              PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo = null;
                                          }, () =>
                                          {
                                              // friendName is read before the selection is
                                              // cleared; clearing first would leave nothing to
                                              // read.
                                              PluginSingleton<FriendMgr>.Instance.Send_RequestAddFriend(PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo.friendName);
                                              PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo = null;
                                          }, false);
        
    }

    #endregion
}
