/*
 * Shows the PVE challenge screen of the guild finals: the player's score and rank, the guild's PVP
 * buff, the arena team, and the level's name, rules and first monster as a 3D preview. It opens
 * through OpenGuildFinalPVEWindow, which stores the PVE type before the window opens. RefreshWnd
 * reads that type and the battlefield data cached on GuildWarFinalWindow. It draws once on open
 * and again on every successful battlefield-info reply. A per-frame countdown to the manager's
 * pveExpireTime keeps the fight button disabled until that time has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// 公会战终极版PVE界面
/// </summary>
public class GuildWarFinalPVEWindow : BaseWindowWrapper<GuildWarFinalPVEWindow>
{
    private UIButton btnClose;
    private UILabelEx score;
    private UILabelEx rank;
    private UILabelEx skillDesc;
    private UILabelEx levelIntro;
    private UILabelEx levelName;

    /// <summary>
    /// Team slots inside Container_Team, filled from the arena team on every refresh.
    /// </summary>
    private UITeamDataGroup teamView = new UITeamDataGroup();

    private UIButton changeTeam;

    private UITexture avatar;

    private ModelPreview preview;

    private UIButton btnFight;
    private UILabelEx fightContent;

    // 此类型和 require.proto内定义的GuildFinalsPVEType保持一致
    // 1为多人 2为单人
    private int type;

    /// <summary>
    /// Looks up the child controls by prefab path. The swap-team button opens the arena team
    /// window, and that is the same team teamView displays.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);

        score = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Score");
        rank = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Rank");
        skillDesc = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Buff");
        levelIntro = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Rule");
        levelName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");

        teamView.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Team").gameObject);
        changeTeam = uiPrefab.GetChildControl<UIButton>("Container_Team/Btn_Exange");
        EventDelegate.Add(changeTeam.onClick, DefaultOpen.OpenArenaTeamWindow);

        avatar = uiPrefab.GetChildControl<UITexture>("Spt_BossAvater");

        btnFight = uiPrefab.GetChildControl<UIButton>("Btn_Fight");
        EventDelegate.Add(btnFight.onClick, BeginFight);
        fightContent = uiPrefab.GetChildControl<UILabelEx>("Btn_Fight/Lbl_Content");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // This registration is paired with UnregisterHandler in OnPreClose, so an open and close
        // leave no handler behind. Each successful reply re-runs RefreshWnd.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_BattlefieldInfo, S0a51_BattlefieldInfo);

        // 会有一个倒计时不能开的时间
        EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);

        // 先同步下挑战信息，需要知道pve挑战到何时
        PluginSingleton<GuildFinalMgr>.Instance.Send_QueryBattlefieldInfo(GuildWarFinalWindow.instance.matchTeamInfo.matchType);

        PluginSingleton<GuildFinalMgr>.Instance.Send_QueryChallengeInfo();

        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // The first draw uses whatever battlefield data GuildWarFinalWindow already holds. The
        // reply to the query sent in OnPreOpen redraws the window with fresh values.
        RefreshWnd();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_BattlefieldInfo, S0a51_BattlefieldInfo);

        EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnClose()
    {
        base.OnClose();

        // Releases the model preview that RefreshWnd attached to the avatar texture.
        ModelPreviewManager.Instance.DestroyModelPreview(preview, avatar.gameObject, avatar);
    }

    private void RefreshWnd()
    {
        var guildBattleInfo = GuildWarFinalWindow.instance.battlefieldInfo;

        // 刷新总分和排名
        var rankMemberList = guildBattleInfo.GetAllRank();
        // Stops at the first entry flagged as the local player. If no entry is flagged, the score
        // and rank labels keep their previous text.
        for (int i = 0; i < rankMemberList.Count; ++i)
        {
            var rankMemberInfo = rankMemberList[i];
            if (rankMemberInfo.isSelf)
            {
                score.text = rankMemberInfo.score.ToString();
                rank.text = rankMemberInfo.ranking.ToString();
                break;
            }
        }

        // 刷新buff
        GuildBattleInfo myGuildInfo = null;
        // Picks whichever side of the battlefield (attacker or defender) has the local player's
        // guild id, so the buff reflects the player's own guild.
        if (guildBattleInfo.attackGuild.guildId == PluginSingleton<GuildMgr>.Instance.longGuildId)
        {
            myGuildInfo = guildBattleInfo.attackGuild;
        }
        else if (guildBattleInfo.defendGuild.guildId == PluginSingleton<GuildMgr>.Instance.longGuildId)
        {
            myGuildInfo = guildBattleInfo.defendGuild;
        }
        var buffLevel = myGuildInfo.GetPVPCountLevel();
        // A PVP count level of 0 means no buff is unlocked yet. Any higher level selects the
        // matching level text of the configured guild-final PVP skill.
        if (buffLevel > 0)
        {
            var skillInfo = RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalPVPSkillID);
            skillDesc.text = skillInfo.GetSkillDesc(buffLevel);            
        }
        else
        {
            skillDesc.text = GameMessage.GetLang("GuildFinal_NoneSkill");
        }

        teamView.SetGroupValue(PluginSingleton<CardTeamMgr>.Instance.arenaTeam);

        // 刷新关卡信息
        var refLevelID = type == 1 ? PluginSingleton<GeneralDefine>.Instance.GuildFinalMultiLevelID : PluginSingleton<GeneralDefine>.Instance.GuildFinalSingleLevelID;
        // The level id depends on type. A type of 1 selects the multi-player level, and any other
        // value, for example 2, selects the single-player level.
        var refLevel = RefLevel.GetRefLevel(refLevelID);
        if (refLevel != null)
        {
            // 刷新关卡说明
            levelIntro.text = refLevel.GetIntro();
            levelName.text = refLevel.GetName();

            // Only the first monster of the level is shown as the avatar. A level with no monsters
            // leaves the previous preview in place.
            if (refLevel.Monsters.Count > 0)
            {
                var refCard = RefCard.GetCardData(refLevel.Monsters[0]);

                // The old preview is destroyed before a new one is created, so repeated refreshes
                // from battlefield replies do not stack previews on the same texture.
                ModelPreviewManager.Instance.DestroyModelPreview(preview, avatar.gameObject, avatar);
                preview = null;

                preview = ModelPreviewManager.Instance.CreateModelPreview(refCard, avatar);
                // Click and drag on the avatar are routed to the preview only when one was
                // created.
                if (null != preview)
                {
                    UIEventListener.Get(avatar.gameObject).onClick = preview.ClickAvatar;
                    UIEventListener.Get(avatar.gameObject).onDrag = preview.DragAvatar;
                }
            }
        }
    }

    // 刷新定时器
    private void RefreshTime()
    {
        // Seconds left until the PVE challenge opens. The value is re-read every frame, so it
        // follows any change the manager makes to pveExpireTime.
        var second = PluginSingleton<GuildFinalMgr>.Instance.pveExpireTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;

        // 只在时间内才会出现挑战按钮
        if (second <= 0)
        {
            fightContent.text = "$Win_GuildLevelPrepare_Open";
            btnFight.isEnabled = true;
        }
        else
        {
            // Shows the remaining seconds with two decimals, for example 3.5 seconds as "3.50".
            // The button stays disabled until the value reaches 0 or below.
            fightContent.text = second.ToString("F2");
            btnFight.isEnabled = false;
        }
    }

    private void BeginFight()
    {
        var second = PluginSingleton<GuildFinalMgr>.Instance.pveExpireTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;

        // Repeats the countdown check, so a fight request is only sent once the expire time has
        // passed.
        if (second <= 0)
        {
            // 此类型和 require.proto内定义的GuildFinalsPVEType保持一致
            // 1为多人 2为单人
            Singleton<CombatMgr>.Instance.Send_BeginGuildFinalFight(type);
        }
    }

    private void S0a51_BattlefieldInfo(NetworkPacket _msg)
    {
        var msgData = _msg.GetPacketData<c2g.S_GuildFinals_BattlefieldInfo.data>();

        if (msgData.res == core.ProtoEnum.GeneralErrorResult.ErrorResultOK)
        {
            RefreshWnd();
        }
    }

    public void OpenGuildFinalPVEWindow(int _type)
    {
        // The type has to be stored before opening, because RefreshWnd reads it while the window
        // opens.
        type = _type;

        WindowManager.Instance.OpenAndRecordAllOpen<GuildWarFinalPVEWindow>(this);
    }
}
