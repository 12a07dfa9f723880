using System;
using UnityEngine;

/// <summary>
/// The world boss screen, opened beside the resource bar: today's boss (WorldBossMgr.worldBossInfo,
/// 7/20, and the RefWorldBoss row of this week's hero) by its card's name and grade, when its fight
/// opens or that it is open, and while it is open a fight button that fights it with the saved team
/// (the dungeon bus message 14: the boss row and its health, the boss card's at the boss grade).
/// </summary>
public class WorldBossWindow : ScreenWindow<WorldBossWindow>
{
    UILabelEx lblName;
    UILabelEx lblLevel;
    UILabelEx lblTime;
    UIButton btnFight;

    public WorldBossWindow() : base(ToggleWindow.WorldBoss)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        lblName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        lblLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_Level");
        lblTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
        btnFight = uiPrefab.GetChildControl<UIButton>("Btn_Fight");
        EventDelegate.Set(btnFight.onClick, OnFight);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        Singleton<WorldBossMgr>.Instance.OnWorldBossInfoChange += Refresh;
        Refresh();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        Singleton<WorldBossMgr>.Instance.OnWorldBossInfoChange -= Refresh;
    }

    private RefWorldBoss TodayBoss()
    {
        return RefWorldBoss.GetWeeklyBoss(Singleton<WorldBossMgr>.Instance.worldBossInfo.weeklyHeroRefId);
    }

    private void Refresh()
    {
        WorldBossInfo info = Singleton<WorldBossMgr>.Instance.worldBossInfo;
        WorldBossState state = Singleton<WorldBossMgr>.Instance.GetWorldBossState();
        RefWorldBoss boss = TodayBoss();
        lblName.text = boss != null ? RefCard.GetCardData(boss.BOSSID).GetName() : string.Empty;
        lblLevel.text = GameMessage.GetLang("GUILD_LEVEL", info.bossGrade);
        if (state == WorldBossState.Fighting)
        {
            lblTime.text = GameMessage.GetLang("WorldBossOpenTip");
        }
        else
        {
            // Before the fight, its start today; after it, the same start the next day.
            DateTime begin = state == WorldBossState.Prepare ? info.beginTime : info.beginTime.AddDays(1);
            lblTime.text = GameMessage.GetLang("WorldBossCountDown", TimeUtil.SecondsToTime_Twe((begin - info.ServerTime).TotalSeconds));
        }
        btnFight.gameObject.SetActive(state == WorldBossState.Fighting && boss != null);
    }

    private void OnFight()
    {
        RefWorldBoss boss = TodayBoss();
        float hp = RefCard.GetCardData(boss.BOSSID).GetGrowHp(Singleton<WorldBossMgr>.Instance.worldBossInfo.bossGrade);
        Send.SendMsg((SendType)14, boss.ID, hp);
    }
}
