/*
 * Holds the client-side state for the glory arena and its lower tier. It registers reply handlers
 * with the protocol handler singleton, sends requests through the session, and turns each server
 * reply into fields and lists that other code reads. Each Send method has a matching handler.
 * Replies arrive later, so every field keeps the last reply's values until the next reply
 * overwrites them. Init must run before any reply can be handled, and Clear removes the same
 * handlers. The rank-list and player-info replies of both tiers write into shared fields, so the
 * tier that replied last decides their contents.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

public class HonorArenaMgr : Singleton<HonorArenaMgr>
{
	public string HonorAttacklTeamKey = "GloryAttackTeam";  
	
	/// <summary>
	/// Both stay null until the first read of GoldVoteInfo or CrystalVoteInfo, which builds them
	/// once and caches them.
	/// </summary>
	HonorArenaVoteInfo goldVoteInfo = null;
	HonorArenaVoteInfo crystalVoteInfo = null;
	 
	/// <summary>
	/// Null until the first arena-info reply; NowBegin checks for this before reading status.
	/// </summary>
	public c2g.S_GetGloryArenaInfo.data arenaInfo = null;
	/// <summary>
	/// Null until a player-info reply from either tier arrives. The rank-reward, buy-times and
	/// reset-CD handlers and GetFinalScore write or read through it, so a player-info reply must
	/// come before those.
	/// </summary>
	public c2g.S_GetGloryArenaPlayerInfo.data arenaPlayerInfo = null;
	//是否已领取投票奖品
	public int investReward = 0;
	//点赞次数
	public int todayPariseTime = 0;
	
	//下次挑战排名
	public int beginFightRank = 0;
	//切换状态时间
	public DateTime switchTime = DateTime.MinValue;
	//恢复一场战斗时间
	public DateTime fightRecoverTime = DateTime.MinValue;
	//挑战CD结束时间
	public DateTime fightCDTime = DateTime.MinValue;
	//投票结束时间
	public DateTime investTime = DateTime.MinValue;
	
	//是否有决赛状态
	public bool isFinalState = false;
	
	public List<ArenaRecordInfo> recordList = new List<ArenaRecordInfo>();//挑战记录
	public ArenaInfo playerHonorInfo = new ArenaInfo();//玩家荣耀竞技场信息
	public List<ArenaOpponentInfo> challengeList = new List<ArenaOpponentInfo>();//可挑战对手列表
	/// <summary>
	/// On a successful invest this is replaced by the tryInvestPlayerInfo object itself, not a
	/// copy, so both fields then point at one instance.
	/// </summary>
	public ArenaOpponentInfo investPlayerInfo = new ArenaOpponentInfo();//当前投票的玩家
	public List<ArenaOpponentInfo> curRankList = new List<ArenaOpponentInfo>();//当前排行榜前40
	public List<ArenaOpponentInfo> lastRankList = new List<ArenaOpponentInfo>(); //上一次排行榜前40
	public List<ArenaOpponentInfo> curLowerRankList = new List<ArenaOpponentInfo>();//当前排行榜
	public List<ArenaOpponentInfo> lastLowerRankList = new List<ArenaOpponentInfo>(); //上一次排行榜
	public ArenaOpponentInfo tryInvestPlayerInfo = new ArenaOpponentInfo(); //准备发起挑战时需要先获取投票玩家再缓存当前投票玩家
	/// <summary>
	/// Set by the fight-review list handler when a new review matches the result and fight-type
	/// test; reset to false on every such reply.
	/// </summary>
	public bool needShowRecordFlag = false;
	
	/// <summary>
	/// Each registration here pairs with an unregister in Clear that uses the same group, id and
	/// method; keep the two lists in step when a message is added or removed.
	/// </summary>
	public void Init()
	{
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 1, GetGloryArenaInfo, true);//1 
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 2, GetGloryArenaRankList, true);//2
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 4, GloryArenaLike, true); // 4
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 5, GloryArenaInvest, true); // 5
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 6, GetGloryArenaPlayerInfo, true); // 6
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 7, GetGloryArenaRankRewards, true); // 7
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 8, QueryGloryArenaFightReviewList, true); // 8
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 9, ReadGloryArenaFightReview, true); // 9
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 10, BuyGloryArenaFightTimes, true); // 10
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler (23, 14, ResetGloryArenaFightCD, true); // 14
	
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(25, 32, S1920_LowGloryArena_GloryArenaRankList, true);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(25, 33, S1921_LowGloryArena_GetPlayerInfo, true);
	}

	/// <summary>
	/// Only the invest target is reset to a fresh empty object; ranks, lists, deadlines and
	/// counters keep their values.
	/// </summary>
	public void ClearData()
	{
		investPlayerInfo = new ArenaOpponentInfo();
	}

	/// <summary>
	/// Built on first read from the gold invest limit and ratio in GeneralDefine and cached, so
	/// later changes to those values are not picked up.
	/// </summary>
	public HonorArenaVoteInfo GoldVoteInfo
	{
		get
		{
			if(goldVoteInfo == null)
			{
				goldVoteInfo = new HonorArenaVoteInfo();
				goldVoteInfo.SetData(PluginSingleton<GeneralDefine>.Instance.GloryArena_InvestMaxGold, PluginSingleton<GeneralDefine>.Instance.GloryArena_InvestRatioGold, true);
			}
			return goldVoteInfo;
		}
	}
	
	public HonorArenaVoteInfo CrystalVoteInfo
	{
		get
		{
			if(crystalVoteInfo == null)
			{
				crystalVoteInfo = new HonorArenaVoteInfo();
				crystalVoteInfo.SetData(PluginSingleton<GeneralDefine>.Instance.GloryArena_InvestMaxCrystal, PluginSingleton<GeneralDefine>.Instance.GloryArena_InvestRatioCrystal, false);
			}
			return crystalVoteInfo;
		}
	}
	
	/// <summary>
	/// Handlers are removed by the same group, id and method group that Init registered; a mismatch
	/// would leave a stale handler in place.
	/// </summary>
	public void Clear()
	{	//1
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 1, GetGloryArenaInfo);
		//2
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 2, GetGloryArenaRankList);
		
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 4, GloryArenaLike); // 4
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 5, GloryArenaInvest); // 5
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 6, GetGloryArenaPlayerInfo); // 6
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 7, GetGloryArenaRankRewards); // 7
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 8, QueryGloryArenaFightReviewList); // 8
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 9, ReadGloryArenaFightReview); // 9
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler (23, 10, BuyGloryArenaFightTimes); // 10
		 
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 14, ResetGloryArenaFightCD); // 14
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(25, 32, S1920_LowGloryArena_GloryArenaRankList);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(25, 33, S1921_LowGloryArena_GetPlayerInfo);
	}
	
	public void SendGetGloryArenaInfo()
	{
		Session.session.Send( make_C1701_GetGloryArenaInfo.Make() );
	}
	public void Send_C1920_LowGloryArena_GetRankList()
	{
		Session.session.Send( make_C1920_LowGloryArena_GetRankList.Make() );
	}

	/// <summary>
	/// The server sends switchtime and investtime as seconds remaining; adding them to
	/// VersionMgr.Now gives absolute deadlines, e.g. switchtime 90 received at 12:00:00 gives
	/// switchTime 12:01:30.
	/// </summary>
	private void GetGloryArenaInfo(NetworkPacket _msg)
	{
		c2g.S_GetGloryArenaInfo.data data = _msg.GetPacketData<c2g.S_GetGloryArenaInfo.data>();	        
		arenaInfo = data;
		switchTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.switchtime);
		investTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.investtime);
		// True only for the open-final status; every other status, including open, clears it.
		isFinalState = arenaInfo.status == core.ProtoEnum.GloryArenaStatus._GAS_OPEN_FINAL;
    }
	//2
	public void SendGetGloryArenaRankList()
	{
		Session.session.Send( make_C1702_GetGloryArenaRankList.Make() );
	}
	
	private void GetGloryArenaRankList(NetworkPacket _msg)
	{
		c2g.S_GloryArenaRankList.data data = _msg.GetPacketData<c2g.S_GloryArenaRankList.data>();	        
		// The invest target is updated before the lists are built because each entry's self-vote
		// flag is checked against it.
		investPlayerInfo.SetData(data.investPlayer);
		todayPariseTime = data.likeTimes;
		investReward = data.investReward;
		// Both lists are cleared and rebuilt from scratch, so repeated replies never leave
		// duplicate entries.
		curRankList.Clear();
		lastRankList.Clear();
		for(int i = 0; i < data.curRankList.Count; ++i)
		{
			core.PlayerRankInfo.data playerInfo = data.curRankList[i];
			ArenaOpponentInfo info = new ArenaOpponentInfo();
			info.SetData(playerInfo);//rank, name, adv, icon, serverId, cid, vote
			// An entry is flagged only when cid and serverId both match a non-zero invest target.
			// For example, a target of server 3, cid 77 flags only that entry and not cid 77 on
			// server 4. The cid != 0 test stops an empty target from matching entries whose cid is
			// 0.
			info.SetSelfVote(playerInfo.cid != 0 && playerInfo.cid == investPlayerInfo.cid && playerInfo.serverId == investPlayerInfo.serverId);
			curRankList.Add(info);
		}
		for(int i = 0; i < data.preRankList.Count; ++i)
		{
			core.PlayerRankInfo.data playerInfo = data.preRankList[i];
			ArenaOpponentInfo info = new ArenaOpponentInfo();
			info.SetData(playerInfo);
			info.SetSelfVote(playerInfo.cid != 0 && playerInfo.cid == investPlayerInfo.cid && playerInfo.serverId == investPlayerInfo.serverId);
			lastRankList.Add(info);
		}
	}
	//4
	public void SendGloryArenaLike(int serverId, long cid)
	{
		Session.session.Send (make_C1704_GloryArenaLike.Make (serverId, cid));
	}
	
	/// <summary>
	/// On success the prize is shown and todayPariseTime is decremented locally, so it is treated
	/// as a remaining count until the next rank list overwrites it. On failure the result enum name
	/// is shown as a notice.
	/// </summary>
	void GloryArenaLike(NetworkPacket _msg)
	{
		S_GloryArenaLike.data data = _msg.GetPacketData<S_GloryArenaLike.data> ();
		if(data.result == core.ProtoEnum.WorldServerResult._WSR_SUCCESS)
		{
			WinMsg.SendMsg(WinMsgType.LOCAL_REWARD, new RewardStruct(PrizeType._PT_GLORY_ARENA_LIKE, 0, data.prize));
			todayPariseTime--;
		}
		else
		{
			GameMessage.ShowSystemNoticeEx(data.result.ToString (), MessageWindowType.Text);
		}
	}
		
	//5
	public void SendGloryArenaInvest(int serverId, long cid, int moneyType, int amount)
	{
		Session.session.Send (make_C1705_GloryArenaInvest.Make (serverId, cid, moneyType, amount));
	}
	
	/// <summary>
	/// The caller must fill tryInvestPlayerInfo before sending, because on success this handler
	/// adopts that object as the invest target; investReward takes the reply's prize value.
	/// </summary>
	void GloryArenaInvest(NetworkPacket _msg)
	{
		S_GloryArenaInvest.data data = _msg.GetPacketData<S_GloryArenaInvest.data> ();
		if (data.result != core.ProtoEnum.WorldServerResult._WSR_SUCCESS)
			GameMessage.ShowSystemNoticeEx (data.result.ToString (), MessageWindowType.Text);
		else
		{
			investPlayerInfo = tryInvestPlayerInfo;
			investReward = data.prize;
		}
	}
		
	//6//GetGloryArenaPlayerInfo
	public void SendGetGloryArenaPlayerInfo()
	{
		Session.session.Send (make_C1706_GetGloryArenaPlayerInfo.Make ());
	}
	//C1921_LowGloryArena_GetPlayerInfo
	public void Send_C1921_LowGloryArena_GetPlayerInfo()
	{
		Session.session.Send (make_C1921_LowGloryArena_GetPlayerInfo.Make ());
	}
	
	/// <summary>
	/// Stores the whole reply and rebuilds challengeList from its defenders. It fills
	/// playerHonorInfo for the local player from the player, team and guild managers, placing the
	/// reply's rank in score. It also turns the relative fight cooldown and recovery seconds into
	/// deadlines from VersionMgr.Now.
	/// </summary>
	private void GetGloryArenaPlayerInfo(NetworkPacket _msg)
	{
		c2g.S_GetGloryArenaPlayerInfo.data data = _msg.GetPacketData<c2g.S_GetGloryArenaPlayerInfo.data>();	        
		arenaPlayerInfo = data;
		
		challengeList.Clear();
		for(int i = 0; i < data.defenders.Count; ++i)
		{
			ArenaOpponentInfo opp = new ArenaOpponentInfo();
			opp.SetData(data.defenders[i]);
			challengeList.Add(opp);
		}
		
		PlayerInfo playerInfo = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
		playerHonorInfo.cid = playerInfo.id;
		playerHonorInfo.score = data.rank;
		playerHonorInfo.icon = playerInfo.iconId;
		// Fight power is read from the honor attack team at the moment the reply arrives; later
		// team changes are not reflected until the next reply.
		playerHonorInfo.fightPower = PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam.GetTeamPower();
		playerHonorInfo.name = playerInfo.name;
		playerHonorInfo.teamLevel = playerInfo.teamLevel;
		playerHonorInfo.guildName = PluginSingleton<GuildMgr>.Instance.guildInfo.name;
		playerHonorInfo.vipLevel = playerInfo.vipLevel.VIPLevel;
		playerHonorInfo.serverId = PluginSingleton<PlayerInforMgr>.Instance.selectServer;
		playerHonorInfo.borderId = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.borderId;
		playerHonorInfo.isSelf = true;
		
		fightCDTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.fightCD);
		fightRecoverTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.fightRecoverTime);
	}
	
	//7
	public void SendGetGloryArenaRankRewards()
	{
		Session.session.Send( make_C1707_GetGloryArenaRankRewards.Make() );
	}
	
	/// <summary>
	/// On success the claimed amount is shown and subtracted from the stored total. The total is
	/// clamped at zero, e.g. a stored 50 minus a claimed 80 gives -30, which becomes 0.
	/// </summary>
	private void GetGloryArenaRankRewards(NetworkPacket _msg)
	{
		c2g.S_GetGloryArenaRankRewards.data data = _msg.GetPacketData<c2g.S_GetGloryArenaRankRewards.data>();	        
		if(data.result == core.ProtoEnum.WorldServerResult._WSR_SUCCESS)
		{
			WinMsg.SendMsg(WinMsgType.LOCAL_REWARD, new RewardStruct(PrizeType._PT_GLORY_ARENA_LIKE, 0, data.totalRankRewards));
			arenaPlayerInfo.totalRankRewards -= data.totalRankRewards;
			arenaPlayerInfo.totalRankRewards = Mathf.Max (arenaPlayerInfo.totalRankRewards, 0);
		}
		else
		{
			GameMessage.ShowSystemNoticeEx(data.result.ToString (), MessageWindowType.Text);
		}
	}
	//8
	public void SendQueryGloryArenaFightReviewList()
	{
		Session.session.Send( make_C1708_QueryGloryArenaFightReviewList.Make() );
	}
	
	private void QueryGloryArenaFightReviewList(NetworkPacket _msg)
	{
		c2g.S_QueryGloryArenaFightReviewList.data data = _msg.GetPacketData<c2g.S_QueryGloryArenaFightReviewList.data>();	        
		// The key is per player id, so each account on a device keeps its own last-seen review
		// time.
		string key = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id + "HonorArenaRecordFinalTime";
		recordList.Clear();
		needShowRecordFlag = false;
		// A missing key counts as time 0, which makes every qualifying review new; a stored value
		// that is not a number makes long.Parse throw.
		long lastReviewTime = LocalSave.HasKey (key) ? long.Parse(LocalSave.GetString(key)) : 0;
		long newReviewTime = lastReviewTime;
		foreach(core.FightReviewInfo.summary info in data.reviews)
		{	
			ArenaRecordInfo arenaRecord = new ArenaRecordInfo();
			arenaRecord.SetData(info);
			recordList.Add(arenaRecord);
			// Only reviews newer than the stored time with result 1 and fightType 1 raise the
			// flag. For example, with a stored time of 100, a qualifying review at 120 and another
			// review at 150, the flag is set and 150 is saved.
			if(info.saveTime > lastReviewTime && arenaRecord.result == 1 && arenaRecord.fightType == 1)
			{
				needShowRecordFlag = true;
			}
			newReviewTime = Math.Max(newReviewTime, info.saveTime);
		}
		
		// The newest time is saved only when the flag is raised, so replies with no qualifying new
		// review leave the stored time unchanged.
		if(needShowRecordFlag)
			LocalSave.SetString (key, newReviewTime.ToString ());
		
		// Sorted after all records are added, so the order comes from
		// ArenaRecordInfo.CompareRecord and not from the server.
		recordList.Sort(ArenaRecordInfo.CompareRecord);
	}
	//9
	public void SendReadGloryArenaFightReview(int serverId, long cId, long fightId)
	{
		Session.session.Send( make_C1709_ReadGloryArenaFightReview.Make(serverId, cId, fightId) );
	}
	
	private void ReadGloryArenaFightReview(NetworkPacket _msg)
	{
		c2g.S_ReadGloryArenaFightReview.data data = _msg.GetPacketData<c2g.S_ReadGloryArenaFightReview.data>();	        
	}
	//10
	public void SendBuyGloryArenaFightTimes()
	{
		Session.session.Send( make_C170a_BuyGloryArenaFightTimes.Make() );
	}
	
	/// <summary>
	/// Bought fights are added to the current count, while the purchase counter is replaced with
	/// the server's value.
	/// </summary>
	private void BuyGloryArenaFightTimes(NetworkPacket _msg)
	{
		c2g.S_BuyGloryArenaFightTimes.data data = _msg.GetPacketData<c2g.S_BuyGloryArenaFightTimes.data>();	        
		if(data.result == core.ProtoEnum.WorldServerResult._WSR_SUCCESS)
		{
			arenaPlayerInfo.fightTimes += data.count;
			arenaPlayerInfo.buyFightTimes = data.buyTimes;
		}
		else
		{
			GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.Text);
		}
	}
	//11
	public void SendBeginGloryArenaFight(int serverId, long defenderCid, int rank)
	{	
		Session.session.Send(make_C170b_BeginGloryArenaFight.Make(serverId,defenderCid,rank));
	}

	//C1922_LowGloryArena_BeginFight
	public void C1922_LowGloryArena_BeginFight(int serverId, long defenderCid, int rank)
	{	
		Session.session.Send(make_C1922_LowGloryArena_BeginFight.Make(serverId,defenderCid,rank));
	}
	
	/// <summary>
	/// Linear search on the serverId and cid pair. It returns that opponent's ranking, or 0 when no
	/// entry matches or the list is empty.
	/// </summary>
	public int GetChallengeRank(int serverId, long cid)
	{
		for(int i = 0; i < challengeList.Count; ++i)
		{
			ArenaOpponentInfo info = challengeList[i];
			if(info.serverId == serverId && info.cid == cid)
			{
				return info.ranking;
			}
		}
		//if no find 
		return 0;
	}
	//14
	public void SendResetGloryArenaFightCD()
	{
		Session.session.Send( make_C170e_ResetGloryArenaFightCDs.Make() );
	}
	
	/// <summary>
	/// On success the cooldown is set to zero, so fightCDTime becomes the current time and the
	/// cooldown reads as finished; resetCDtimes takes the reply's restTimes.
	/// </summary>
	private void ResetGloryArenaFightCD(NetworkPacket _msg)
	{
		c2g.S_ResetGloryArenaFightCDs.data data = _msg.GetPacketData<c2g.S_ResetGloryArenaFightCDs.data>();	        
		if(data.result == core.ProtoEnum.WorldServerResult._WSR_SUCCESS)
		{
			arenaPlayerInfo.fightCD = 0;
			fightCDTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(arenaPlayerInfo.fightCD);
			arenaPlayerInfo.resetCDtimes = data.restTimes;
		}
		else
		{
			GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.Text);
		}
	}

	/// <summary>
	/// Same steps as the upper-tier rank list but fills the lower lists. It still overwrites the
	/// shared invest target, like count and invest reward.
	/// </summary>
	private void S1920_LowGloryArena_GloryArenaRankList(NetworkPacket _msg)
	{
		c2g.S_LowGloryArena_GloryArenaRankList.data data = _msg.GetPacketData<c2g.S_LowGloryArena_GloryArenaRankList.data>();	        
		investPlayerInfo.SetData(data.investPlayer);
		todayPariseTime = data.likeTimes;
		investReward = data.investReward;
		curLowerRankList.Clear();
		lastLowerRankList.Clear();
		for(int i = 0; i < data.curRankList.Count; ++i)
		{
			core.PlayerRankInfo.data playerInfo = data.curRankList[i];
			ArenaOpponentInfo info = new ArenaOpponentInfo();
			info.SetData(playerInfo);//rank, name, adv, icon, serverId, cid, vote
			info.SetSelfVote(playerInfo.cid != 0 && playerInfo.cid == investPlayerInfo.cid && playerInfo.serverId == investPlayerInfo.serverId);
			curLowerRankList.Add(info);
		}
		for(int i = 0; i < data.preRankList.Count; ++i)
		{
			core.PlayerRankInfo.data playerInfo = data.preRankList[i];
			ArenaOpponentInfo info = new ArenaOpponentInfo();
			info.SetData(playerInfo);
			info.SetSelfVote(playerInfo.cid != 0 && playerInfo.cid == investPlayerInfo.cid && playerInfo.serverId == investPlayerInfo.serverId);
			lastLowerRankList.Add(info);
		}
	}
	private void S1921_LowGloryArena_GetPlayerInfo(NetworkPacket _msg)
	{
		c2g.S_LowGloryArena_GetPlayerInfo.data data = _msg.GetPacketData<c2g.S_LowGloryArena_GetPlayerInfo.data>();
		// The lower-tier reply is copied field by field into an upper-tier player-info object, so
		// arenaPlayerInfo, the reward, buy and reset handlers and GetFinalScore work the same for
		// both tiers; a field added to either reply must be copied here too.
		c2g.S_GetGloryArenaPlayerInfo.data hd = new S_GetGloryArenaPlayerInfo.data();

		hd.buyFightTimes = data.buyFightTimes;
		hd.curRankRewards = data.curRankRewards;
		for(int i =0; i<data.defenders.Count; i++)
		{
			hd.defenders.Add(data.defenders[i]);
		}
		hd.drawTimes = data.drawTimes;
		hd.fightCD = data.fightCD;
		hd.fightRecoverTime = data.fightRecoverTime;
		hd.fightTimes = data.fightTimes;
		hd.lossTimes = data.lossTimes;
		hd.rank = data.rank;
		hd.resetCDtimes = data.resetCDtimes;
		hd.result = data.result;
		hd.totalRankRewards = data.totalRankRewards;
		hd.winTimes = data.winTimes;
		arenaPlayerInfo = hd;
		
		challengeList.Clear();
		for(int i = 0; i < data.defenders.Count; ++i)
		{
			ArenaOpponentInfo opp = new ArenaOpponentInfo();
			opp.SetData(data.defenders[i]);
			challengeList.Add(opp);
		}
		
		PlayerInfo playerInfo = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
		playerHonorInfo.cid = playerInfo.id;
		playerHonorInfo.score = data.rank;
		playerHonorInfo.icon = playerInfo.iconId;
		playerHonorInfo.fightPower = PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam.GetTeamPower();
		playerHonorInfo.name = playerInfo.name;
		playerHonorInfo.teamLevel = playerInfo.teamLevel;
		playerHonorInfo.guildName = PluginSingleton<GuildMgr>.Instance.guildInfo.name;
		playerHonorInfo.vipLevel = playerInfo.vipLevel.VIPLevel;
		playerHonorInfo.serverId = PluginSingleton<PlayerInforMgr>.Instance.selectServer;
		playerHonorInfo.borderId = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.borderId;
		playerHonorInfo.isSelf = true;
		
		// Deadlines here are measured from VersionMgr.serverNow, while the upper-tier handler uses
		// VersionMgr.Now.
		fightCDTime = PluginSingleton<VersionMgr>.Instance.serverNow.AddSeconds(data.fightCD);
		fightRecoverTime = PluginSingleton<VersionMgr>.Instance.serverNow.AddSeconds(data.fightRecoverTime);
	}


	#region 功能接口
	//当前活动是否已开始
	public bool NowBegin()
	{
		if(arenaInfo == null)
		{
			return false;
		}
		return arenaInfo.status == core.ProtoEnum.GloryArenaStatus._GAS_APPLY 
			|| arenaInfo.status == core.ProtoEnum.GloryArenaStatus._GAS_PREPARE //准备
				|| arenaInfo.status == core.ProtoEnum.GloryArenaStatus._GAS_OPEN_FINAL
				|| Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus._GAS_OPEN;
	}
	/// <summary>
	/// 计算最终积分
	/// </summary>
	/// <returns>The final score.</returns>
	public int GetFinalScore()
	{
		int winScore = Singleton<HonorArenaMgr>.Instance.
			arenaPlayerInfo.winTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalWinScore;
		int drawScore = Singleton<HonorArenaMgr>.Instance.
			arenaPlayerInfo.drawTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalDrawScore;
		int loseScore = Singleton<HonorArenaMgr>.Instance.
			arenaPlayerInfo.lossTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalLoseScore;
		
		return winScore + drawScore + loseScore;
	}
	#endregion
}

/// <summary>
/// Holds one currency's invest limits; isGold separates the gold instance from the crystal one.
/// </summary>
public class HonorArenaVoteInfo
{	
	public int maxCost = 0;
	public int rewardGetMax = 0;
	public float ratio = 0;
	public bool isGold = false;
	
	public void SetData(int _maxCost, float _ratio, bool _isGold)
	{
		maxCost = _maxCost;
		// Integer maxCost is divided by the float ratio and rounded to the nearest integer, e.g.
		// 1000 / 2.5 gives 400 and 1000 / 3 gives 333.
		rewardGetMax = Mathf.RoundToInt(_maxCost / _ratio);
		ratio = _ratio;
		isGold = _isGold;
	}
}
