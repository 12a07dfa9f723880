/*
 * Runs a guild-final PvP arena fight. It counts the defending players who die. When it ends, it
 * stops listening for fight-start messages and submits WIN or LOSE with that count and the checks
 * data. On creation, each player gets multi and single count skills. Their levels come from guild
 * battle info: attackers use the local guild's side, defenders use the other side.
 */
using UnityEngine;
using System.Collections.Generic;
using core;
using DataConfig;
using FightResult = core.ProtoEnum.FightResult;

public class GuildFinalPvpDungeon : ArenaDungeon
{
    //击杀怪物数量
    private int killNum = 0; 

    public GuildFinalPvpDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<core.CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
                List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<core.CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
                : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.GuildFinalPVP;
        killNum = 0;
    }
    
    protected override void EndDungeon()
    {
        // Removed first so a late ReqClentFightPlot message cannot start a new fight after the
        // result is sent.
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);

        // The winner must match both the local player id and the selected server; a matching id on
        // another server is reported as a loss.
        if (ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id && ArenaCombatMgr.Instance.winnerServerId == LoginMgr.Instance.selectServer)
        {
            ArenaCombatMgr.Instance.Send_CommitGuildFinalFight(FightResult.WIN, killNum, checks);
        }
        else
        {
            ArenaCombatMgr.Instance.Send_CommitGuildFinalFight(FightResult.LOSE, killNum, checks);
        }
    }
    
    protected override void PlayerCreatHandle(PlayerFightObj fightObj)
    {
        base.PlayerCreatHandle(fightObj);

        List<int> skill_ids = new List<int>();
        List<int> skill_lvs = new List<int>();

        //加城池战技能
        GuildBattlefield tfGuild = BaseWindowWrapper<GuildWarFinalWindow>.instance.battlefieldInfo;
        // Attackers draw levels from the guild whose id equals the local guild id, and defenders
        // from the other guild, because the comparison below is inverted.
        if (fightObj.fightGroupType == FightGroupType.Attack) {
            GuildBattleInfo my_info = (tfGuild.attackGuild.guildId == GuildMgr.Instance.longGuildId ? tfGuild.attackGuild : tfGuild.defendGuild);
            int post_x_percent = my_info.GetMultiCountLevel();
            if (post_x_percent > 0) {
                skill_ids.Add(GeneralDefine.Instance.GuildFinalMultiSkillID);
                skill_lvs.Add(post_x_percent);
            }
            // The level variable is reused for the single skill; each skill is added only when its
            // level is above 0, which keeps the id and level lists index-aligned.
            post_x_percent = my_info.GetSingleCountLevel();
            if (post_x_percent > 0) {
                skill_ids.Add(GeneralDefine.Instance.GuildFinalSingleSkillID);
                skill_lvs.Add(post_x_percent);
            }
        }
        else {
            // The inverted comparison picks the guild that is not the local one.
            GuildBattleInfo my_info = (tfGuild.attackGuild.guildId != GuildMgr.Instance.longGuildId ? tfGuild.attackGuild : tfGuild.defendGuild);
            int post_x_percent = my_info.GetMultiCountLevel();
            if (post_x_percent > 0) {
                skill_ids.Add(GeneralDefine.Instance.GuildFinalMultiSkillID);
                skill_lvs.Add(post_x_percent);
            }
            post_x_percent = my_info.GetSingleCountLevel();
            if (post_x_percent > 0) {
                skill_ids.Add(GeneralDefine.Instance.GuildFinalSingleSkillID);
                skill_lvs.Add(post_x_percent);
            }
        }

        // The ids and levels are passed as parallel lists; index i of each describes one skill.
        fightObj.skillInfoMng.AddSkillList(skill_ids, skill_lvs);
    }

    public override void CheckDie(BaseFightObj dieObj)
    {
        base.CheckDie(dieObj);
        //敌人阵亡
        if (dieObj.fightGroupType == FightGroupType.Defend && dieObj.roleType == RoleType.Player)
        {
            killNum++;
        }
    }
}
