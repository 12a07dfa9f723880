/*
 * Drives a selection screen for two arena tiers, senior and lower, each with an entry button, an
 * info panel, a reward button and a rank button. Controls are looked up from the prefab once at
 * init. Opening refreshes both panels from the arena state held by HonorArenaMgr and subscribes a
 * one-second tick that keeps a countdown up to date; closing unsubscribes it. A tier click opens
 * the preliminary or finals window only while a stage is running and the player's arena type fits
 * that tier. When the countdown reaches zero, fresh arena info is requested at a throttled rate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HonorArenaSelectWindow : BaseWindowWrapper<HonorArenaSelectWindow>
{
    #region High低段

    private UIWidgetEffect seniorEffect;
    private GameObject seniorButtonRoot;
    private UIButton seniorArenaButton;
    private UIButton seniorHonorReward;
    private UIButton seniorHonorRank;
    private UILabelEx seniorHonorInfo;
    private TweenScale seniorHonorInfoScale;
    private UILabel seniorLblHonorOpenTime;
    private GameObject seniorHonorEnterGo;
    /// <summary>
    /// Step added to the send threshold after each request; despite the prefix, these three
    /// counters throttle requests for both tiers.
    /// </summary>
    private int seniorHonorAddTime = 5;
    /// <summary>
    /// Tick count the counter must exceed before the next request; it starts at 0, so the first
    /// expired tick sends at once.
    /// </summary>
    private int seniorHonorDelaySendTime = 0;
    /// <summary>
    /// Counts ticks spent with the countdown at or below zero.
    /// </summary>
    private int seniorHonorSendCurTime = 0;
    private UIWidgetEffect lowerEffect;
    private GameObject lowerButtonRoot;
    private UIButton lowerArenaButton;
    private UIButton lowerHonorReward;
    private UIButton lowerHonorRank;
    private UILabelEx lowerHonorInfo;
    private TweenScale lowerHonorInfoScale;
    private UILabel lowerLblHonorOpenTime;
    private GameObject lowerHonorEnterGo;
    #endregion

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

    #region High段

        seniorArenaButton = uiPrefab.GetChildControl<UIButton>("Container_Arena1");
        seniorButtonRoot = uiPrefab.GetChildControl<Transform>("Container_Arena1/Container_Info").gameObject;
        seniorHonorReward = uiPrefab.GetChildControl<UIButton>("Container_Arena1/Container_Info/Btn_Viewreward");
        seniorHonorRank = uiPrefab.GetChildControl<UIButton>("Container_Arena1/Container_Info/Btn_Rank");
        seniorHonorInfo = uiPrefab.GetChildControl<UILabelEx>("Container_Arena1/Container_Info/Lbl_Info");
        seniorHonorInfoScale = uiPrefab.GetChildControl<TweenScale>("Container_Arena1/Container_Info/Lbl_Info");
        seniorHonorEnterGo = uiPrefab.GetChildControl<Transform>("Container_Arena1/Container_Info/Btn_Enter").gameObject;
        // Attaches the button effect; RefreshHonorArena attaches it again on every open and
        // overwrites this field.
        seniorEffect = UIWidgetEffect.BeginEffect(this, "UI_Container_HonorArena", seniorArenaButton.gameObject, true);
        // The label's scale tween is rewound and disabled so it does not play until a click
        // arrives while the arena is closed.
        seniorHonorInfoScale.ResetToBeginning();
        seniorHonorInfoScale.enabled = false;
        seniorLblHonorOpenTime = uiPrefab.GetChildControl<UILabel>("Container_Arena1/Container_Info/Lbl_Time");

        // The entry button keeps its existing click callbacks, while the reward and rank buttons
        // below use Set, which replaces any callbacks already on them.
        EventDelegate.Add(seniorArenaButton.onClick, SelectHonorArena);

        EventDelegate.Set(seniorHonorReward.onClick, delegate ()
        {
            // The senior tier passes 0 to the reward window; the lower tier below passes 1.
            BaseWindowWrapper<HonorRewardWindow>.instance.OpenWnd(0);
        });
        EventDelegate.Set(seniorHonorRank.onClick, delegate ()
        {
            BaseWindowWrapper<HonorArenaRankWindow>.instance.OpenWnd(0);
        });
    #endregion

    #region Low段

        lowerArenaButton = uiPrefab.GetChildControl<UIButton>("Container_Arena2");
        lowerButtonRoot = uiPrefab.GetChildControl<Transform>("Container_Arena2/Container_Info").gameObject;
        lowerHonorReward = uiPrefab.GetChildControl<UIButton>("Container_Arena2/Container_Info/Btn_Viewreward");
        lowerHonorRank = uiPrefab.GetChildControl<UIButton>("Container_Arena2/Container_Info/Btn_Rank");
        lowerHonorInfo = uiPrefab.GetChildControl<UILabelEx>("Container_Arena2/Container_Info/Lbl_Info");
        lowerHonorInfoScale = uiPrefab.GetChildControl<TweenScale>("Container_Arena2/Container_Info/Lbl_Info");
        lowerHonorEnterGo = uiPrefab.GetChildControl<Transform>("Container_Arena2/Container_Info/Btn_Enter").gameObject;
        lowerEffect = UIWidgetEffect.BeginEffect(this, "UI_Container_HonorArena", lowerArenaButton.gameObject, true);
        lowerHonorInfoScale.ResetToBeginning();
        lowerHonorInfoScale.enabled = false;
        lowerLblHonorOpenTime = uiPrefab.GetChildControl<UILabel>("Container_Arena2/Container_Info/Lbl_Time");

        EventDelegate.Add(lowerArenaButton.onClick, SelectLowerHonorArena);

        EventDelegate.Set(lowerHonorReward.onClick, delegate ()
        {
            BaseWindowWrapper<HonorRewardWindow>.instance.OpenWnd(1);
        });
        EventDelegate.Set(lowerHonorRank.onClick, delegate ()
        {
            BaseWindowWrapper<HonorArenaRankWindow>.instance.OpenWnd(1);
        });
        #endregion

        // Both time labels start blank and are only written by RefreshTime on a tick.
        seniorLblHonorOpenTime.text = string.Empty;
        lowerLblHonorOpenTime.text = string.Empty;
    }
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.HonorArenaSelect);
        // Registered here and removed in OnPreClose so that reopening the window does not add
        // OnReturn a second time.
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }
    protected override void OnOpen()
    {
        base.OnOpen();
        // The panels are filled at once; the countdown label waits for the first one-second tick.
        RefreshHonorArena();
        OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, RefreshTime);
    }
    protected override void OnClose()
    {
        base.OnClose();
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.ONE_SECOND, RefreshTime);
    }

    void SelectHonorArena()
    {
        // With no arena info yet, the click is ignored.
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo == null) return;
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening || Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.FinalsOpening)//开启状态
        {
            // Arena type 1 belongs to the lower tier, so the player is told and nothing opens;
            // type 2 opens neither tier and shows nothing. Any other type, including 0, falls
            // through.
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 1)
            {
                GameMessage.ShowMessage("ThisIsSeniorGlory");
                return;
            }
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 2)
            {
                return;
            }

            // The running stage picks the window: preliminaries open the regular arena window, the
            // finals open the final window.
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening)
            {
                DefaultOpen.OpenHonorArenaWindow();
            }
            else
            {
                DefaultOpen.OpenHonorArenaFinalWindow();
            }
        }
        else
        {
            // Clicking while no stage is running pulses the info label, replaying its scale tween
            // from the start.
            seniorHonorInfoScale.enabled = true;
            seniorHonorInfoScale.ResetToBeginning();
            seniorHonorInfoScale.Play(true);
        }
    }
    void SelectLowerHonorArena()
    {
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo == null) return;
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening || Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.FinalsOpening)//开启状态
        {
            // Mirror of SelectHonorArena with the tier types swapped: type 0 is told this is the
            // lower arena, type 2 is silently ignored, and any other type enters.
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 0)
            {
                GameMessage.ShowMessage("ThisIsLowerGlory");
                return;
            }
            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 2)
            {
                return;
            }

            if (Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening)
            {
                DefaultOpen.OpenHonorArenaWindow();
            }
            else
            {
                DefaultOpen.OpenHonorArenaFinalWindow();
            }
        }
        else
        {
            lowerHonorInfoScale.enabled = true;
            lowerHonorInfoScale.ResetToBeginning();
            lowerHonorInfoScale.Play(true);
        }
    }
    void RefreshHonorArena()
    {
        // Both info panels replay their tweens on every refresh, even when no arena info has
        // arrived yet.
        seniorButtonRoot.ResetTween(true);
        seniorButtonRoot.BeginTween(true, true);

        lowerButtonRoot.ResetTween(true);
        lowerButtonRoot.BeginTween(true, true);

        seniorEffect = UIWidgetEffect.BeginEffect(this, "UI_Container_HonorArena", seniorArenaButton.gameObject, true);
        lowerEffect = UIWidgetEffect.BeginEffect(this, "UI_Container_HonorArena", lowerArenaButton.gameObject, true);

        // Without arena info the panels keep whatever visibility and text they had before.
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo == null) return;

        // The rank button appears between stages (PreliminaryEnd or HalfTime) or whenever the
        // manager's NowBegin reports true.
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryEnd
            || Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.HalfTime
            || Singleton<HonorArenaMgr>.Instance.NowBegin())
        {
            seniorHonorRank.gameObject.SetActive(true);
        }
        else
        {
            seniorHonorRank.gameObject.SetActive(false);
        }

        // The enter marker shows on the senior panel only while a stage runs and arena type is 0.
        // The lower panel follows the same rule with type 1, so at most one marker is visible.
        if ((Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening
            || Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.FinalsOpening)
            && Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 0)
        {
            seniorHonorEnterGo.SetActive(true);
        }
        else
        {
            seniorHonorEnterGo.SetActive(false);
        }

        if ((Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening
            || Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.FinalsOpening)
            && Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 1)
        {
            lowerHonorEnterGo.SetActive(true);
        }
        else
        {
            lowerHonorEnterGo.SetActive(false);
        }

        // Both panels get the same status text. Statuses without a case leave the previous text
        // unchanged.
        switch (Singleton<HonorArenaMgr>.Instance.arenaInfo.status)
        {
            case core.ProtoEnum.GloryArenaStatus.Close:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorClose");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorClose");
                break;
            case core.ProtoEnum.GloryArenaStatus.PreliminaryEnd:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorArenaEnd");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorArenaEnd");
                break;
            case core.ProtoEnum.GloryArenaStatus.HalfTime:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorArenaHalfTime");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorArenaHalfTime");
                break;
            case core.ProtoEnum.GloryArenaStatus.PreliminaryOpening:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorArenaFighting");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorArenaFighting");
                break;
            case core.ProtoEnum.GloryArenaStatus.FinalsOpening:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorArenaFinalFighting");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorArenaFinalFighting");
                break;
            case core.ProtoEnum.GloryArenaStatus.Unlock:
                // Unlock shows the unlock level configured for the GloryArena feature.
                seniorHonorInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.GloryArena).UnlockLevel);
                lowerHonorInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.GloryArena).UnlockLevel);
                break;
            case core.ProtoEnum.GloryArenaStatus.RankLimitOpen:
                // The rank limit from GeneralDefine is formatted into the text.
                seniorHonorInfo.text = String.Format(RefLanguage.GetLang("HonorArenaRankLimit"), PluginSingleton<GeneralDefine>.Instance.GloryArena_ArenaRankLimit);
                lowerHonorInfo.text = String.Format(RefLanguage.GetLang("HonorArenaRankLimit"), PluginSingleton<GeneralDefine>.Instance.GloryArena_ArenaRankLimit);
                break;
            case core.ProtoEnum.GloryArenaStatus.RankLimitFinal:
                seniorHonorInfo.text = RefLanguage.GetLang("HonorArenaFinalRankLimit");
                lowerHonorInfo.text = RefLanguage.GetLang("HonorArenaFinalRankLimit");
                break;

        }
    }

    /// <summary>
    /// Called every second while the window is open. It writes countdown text to the senior time
    /// label only; the lower time label keeps the empty text set at init.
    /// </summary>
    void RefreshTime(params object[] _objs)
    {
        // Threshold in hours for the red colour in the running-stage countdown.
        int timeColorLimit = 6;
        // Clears the label when arena info is missing, so stale time is not shown.
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo == null)
        {
            seniorLblHonorOpenTime.text = string.Empty;
            return;
        }
        switch (Singleton<HonorArenaMgr>.Instance.arenaInfo.status)
        {
            case core.ProtoEnum.GloryArenaStatus.PreliminaryEnd:
            case core.ProtoEnum.GloryArenaStatus.HalfTime:
                
                // Between stages the text counts down to the next opening; PreliminaryEnd and
                // HalfTime choose different lead-in text.
                string lang = Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryEnd ? "HonorOpenTimeTip" : "HonorFinalOpenTimeTip";
                // Whole seconds from the server's current time to the manager's switchTime. The
                // value is negative once the switch has passed.
                int time = (int)((TimeSpan)Singleton<HonorArenaMgr>.Instance.switchTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow)).TotalSeconds;
                // Whole days. For example, time 100000 gives day 1 and an hours part of 100000 %
                // 86400 / 3600 = 3. A time below 86400, or negative, gives day 0 or less and takes
                // the clock-format branch.
                int day = time / 3600 / 24;
                if (day >= 1)
                {
                    seniorLblHonorOpenTime.text = RefLanguage.GetLang(lang) + string.Format(RefLanguage.GetLang("$Win_Act_Spend_LimitTime"), day, time % (3600 * 24) / 3600);
                }
                else
                {
                    seniorLblHonorOpenTime.text = RefLanguage.GetLang(lang) + RefLanguage.GetLang("$EquipWash_Last") + TimeUtil.SecondsToTime_Twe(time);
                }
                // Reaching zero means the stage should have switched, so new info is requested.
                // The request repeats through the throttle until the status changes and moves this
                // code to another case.
                if (time <= 0)
                {
                    TrySendHonorInfo();
                }

                break;

            case core.ProtoEnum.GloryArenaStatus.PreliminaryOpening:
            case core.ProtoEnum.GloryArenaStatus.FinalsOpening:
                // While a stage runs, the label counts down to the stage's end.
                string lang2 = Singleton<HonorArenaMgr>.Instance.arenaInfo.status == core.ProtoEnum.GloryArenaStatus.PreliminaryOpening ? "HonorAreanFightLimit" : "HonorAreanFinalFightLimit";
                int restTime = (int)((TimeSpan)Singleton<HonorArenaMgr>.Instance.switchTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow)).TotalSeconds;
                int restDay = restTime / 3600 / 24;
                if (restDay >= 1)
                {
                    seniorLblHonorOpenTime.text = RefLanguage.GetLang(lang2) + string.Format(RefLanguage.GetLang("$Win_Act_Spend_LimitTime"), restDay, restTime % (3600 * 24) / 3600);
                }
                else
                {
                    // Under one day, the time is prefixed with red when fewer than 6 whole hours
                    // remain and with white otherwise. For example, 21599 s gives 5 hours and
                    // shows red, and 21600 s gives 6 hours and shows white.
                    seniorLblHonorOpenTime.text = RefLanguage.GetLang(lang2) + RefLanguage.GetLang("$EquipWash_Last") +
                        (restTime / 3600 < timeColorLimit ? PluginSingleton<GeneralDefine>.Instance.RedColor : PluginSingleton<GeneralDefine>.Instance.WhiteColor) + TimeUtil.SecondsToTime_Twe(restTime);
                }
                if (restTime <= 0)
                {
                    TrySendHonorInfo();
                }
                break;
            // Other statuses have no countdown, so the label is cleared.
            default:
                seniorLblHonorOpenTime.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Throttles info requests while the countdown sits at or below zero. Expired ticks 1, 6, 11, …
    /// send a request: tick 1 exceeds 0 and lifts the threshold to 5, tick 6 exceeds 5 and lifts it
    /// to 10, and so on. The result is one request every five seconds.
    /// </summary>
    private void TrySendHonorInfo()
    {
        seniorHonorSendCurTime++;
        if (seniorHonorSendCurTime > seniorHonorDelaySendTime)
        {
            Singleton<HonorArenaMgr>.Instance.SendGetGloryArenaInfo();
            seniorHonorDelaySendTime += seniorHonorAddTime;
        }
    }
}
