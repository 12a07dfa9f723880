/*
 * Shows the defeat screen after a battle and offers ways out of it. Setup looks up the buttons by
 * child path, sends each shortcut button through the city main window, and hooks the title tween's
 * finish to a per-player defeat counter that circles one suggestion button on the first three
 * defeats. OpenLoseWindow rewinds the inner tweens before opening, and OnOpen then starts the
 * title tween. The retry handler is attached to Launch.OnClickReturn only between pre-open and
 * pre-close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoseWindow : BaseWindowWrapper<LoseWindow>
{
    public UIButton btn_Return;
    public UIButton btn_OneMoreTime;

    private UIButton goUpgradeLevel;
    private UIButton goUpgradeStar;
    private UIButton goUpgradeQuality;
    private UIButton goUpgradeEquip;
    private UIButton goDivination;
    private UIButton goShop;
    private UITweener firstTween;
    private UITweener[] windowTweens;

    private UIButton damageButton;

    protected override void OnInitUIControlLogic()
    {
        btn_Return = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Return");
        btn_OneMoreTime = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_OneMoreTime");

        // Shortcut buttons, each of which leaves the battle for the city and then opens a growth
        // or shop screen.
        goUpgradeLevel = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Upgrade");
        goUpgradeStar = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Evolve");
        goUpgradeQuality = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Advance");
        goUpgradeEquip = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Equip");
        goDivination = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Divination");
        goShop = uiPrefab.GetChildControl<UIButton>("Container_Btn2/Btn_Shop");

        EventDelegate.Set(goUpgradeLevel.onClick, GotoUpdradeLevel);
        EventDelegate.Set(goUpgradeStar.onClick, GotoUpdradeStar);
        EventDelegate.Set(goUpgradeQuality.onClick, GotoUpdradeQuality);
        EventDelegate.Set(goUpgradeEquip.onClick, GotoUpdradeStar); // 重新调用卡牌的星级界面吧
        EventDelegate.Set(goDivination.onClick, GotoDivination);
        EventDelegate.Set(goShop.onClick, GotoShop);

        // The true argument includes inactive children. The window's own alpha and scale tweens
        // are then nulled out of the array, so the rewind in OpenLoseWindow leaves the open and
        // close animation alone.
        windowTweens = uiPrefab.GetComponentsInChildren<UITweener>(true);
        Array.Clear(windowTweens, Array.IndexOf(windowTweens, uiWindow.tweenAlpha), 1);
        Array.Clear(windowTweens, Array.IndexOf(windowTweens, uiWindow.tweenScale), 1);
        firstTween = uiPrefab.GetChildControl<UITweener>("Tex_Title");
        // Add keeps any other finish handlers, so LevelFailedMsg runs each time the title tween
        // started in OnOpen completes.
        EventDelegate.Add(firstTween.onFinished, LevelFailedMsg);

        // Return goes straight to the city main window with no follow-up screen.
        EventDelegate.Set(btn_Return.onClick, BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow);

        EventDelegate.Set(btn_OneMoreTime.onClick, OneMoreTimeEvent);

        damageButton = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Damage");
        EventDelegate.Set(damageButton.onClick, BaseWindowWrapper<ElementDamageWindow>.Open);
    }

    /// <summary>
    /// Returns to the city, then queues the upgrade window on the resource bar's open callback. The
    /// true argument makes the callback one-shot, so it fires once, after the resource bar window
    /// opens, and not on every later open.
    /// </summary>
    void GotoUpdradeLevel()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, DefaultOpen.OpenUpgradeWindow, true);
    }

    /// <summary>
    /// Opens the hero card screen in Hero detail mode once the resource bar has opened.
    /// </summary>
    void GotoUpdradeStar()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, () =>
        {
            BaseWindowWrapper<MainWindow>.instance.OpenHeroWindowEvent(CardDetailType.Hero);
        }, true);
    }

    /// <summary>
    /// Identical to GotoUpdradeStar: same hero screen and same Hero detail type.
    /// </summary>
    void GotoUpdradeQuality()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, () =>
        {
            BaseWindowWrapper<MainWindow>.instance.OpenHeroWindowEvent(CardDetailType.Hero);
        }, true);
    }

    /// <summary>
    /// Same return-then-queue pattern, with the equip window as the one-shot target.
    /// </summary>
    void GotoUpdradeEquip()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, DefaultOpen.OpenEquipWindow, true);
    }

    void GotoDivination()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, DefaultOpen.OpenDivinationWindow, true);
    }

    void GotoShop()
    {
        BaseWindowWrapper<MainWindow>.instance.ReturnCityMainWindow();
        EventDelegate.Add(BaseWindowWrapper<PlayerResourceBarWindow>.instance.OnOpenCallBack, DefaultOpen.OpenMarketShopWindow, true);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // The title tween's finish triggers LevelFailedMsg, so the guide circle appears only after
        // the title animation.
        firstTween.PlayForward();
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        SoundManager.instance.PlaySound("ui_fight_lose", 0);

        // Lets the Launch return input act as retry while the window is up. OnPreClose removes the
        // same delegate, so repeated opens do not stack handlers.
        EventDelegate.Add(Launch.OnClickReturn, OneMoreTimeEvent);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        EventDelegate.Remove(Launch.OnClickReturn, OneMoreTimeEvent);
    }

    protected override void OnResetEvent()
    {
        base.OnResetEvent();
    }

    public void OpenLoseWindow()
    {
        // Rewinds before DoOpen, so the window shows each tween's starting state and not the end
        // of the previous showing. The null entries are the two slots cleared during setup.
        for (int i = 0, max = windowTweens.Length; i != max; i++)
        {
            if (windowTweens[i] != null)
                windowTweens[i].ResetToBeginning();
        }

        DoOpen();
        UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
    }
    void LevelFailedMsg()
    {
        // The key includes the player id, so each account keeps its own defeat count in LocalSave.
        string LevelFailed = "LevelFailed" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id;
        int failedTimes = 1;

        // failedTimes is still 1 here, so this message always carries 1, whatever count is stored.
        WinMsg.SendMsg(WinMsgType.FirstLevelFailed, failedTimes);
        // The first defeat stores 1; each later defeat reads the value written at the end of the
        // previous call.
        if (!LocalSave.HasKey(LevelFailed))
        {
            LocalSave.SetInt(LevelFailed, failedTimes);
        }
        else
        {
            failedTimes = LocalSave.GetInt(LevelFailed);
        }

        // Trace: the first defeat reads 1, circles the equip button and writes 2. The second reads
        // 2, circles the level button and writes 3. The third circles divination and writes 4.
        // From the fourth defeat on, no circle appears, though the count keeps rising.
        switch (failedTimes)
        {
            case 1:
                UINormalEffect.BeginEffect(this, "UI_GuideCircle", goUpgradeEquip.gameObject, 0, 0, true);
                break;
            case 2:
                UINormalEffect.BeginEffect(this, "UI_GuideCircle", goUpgradeLevel.gameObject, 0, 0, true);
                break;
            case 3:
                UINormalEffect.BeginEffect(this, "UI_GuideCircle", goDivination.gameObject, 0, 0, true);
                break;
            default:
                break;
        }

        failedTimes += 1;
        LocalSave.SetInt(LevelFailed, failedTimes);
    }

    protected void OneMoreTimeEvent()
    {
        // Players at team level 6 or below get no retry, and the handler returns silently.
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel <= 6)
        {
            return;
        }

        // Each handled type sends a Restrict message whose action calls OpenRecordAndCloseAll with
        // the window to return to.
        switch (Singleton<CombatMgr>.Instance.dungeonType)
        {
            case DungeonType.TrailDungeon:
                Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
                break;
            case DungeonType.cardDungeon:
                Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
                break;
            case DungeonType.EndlessTower:
                // The endless tower picks its prepare window from isEndless.
                if (Singleton<CombatMgr>.Instance.isEndless)
                {
                    Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<ClimbTowerPrepareWindow>));
                }
                else
                {
                    Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<ClimbTowerPrepareEnWindow>));
                }
                break;
            case DungeonType.dailyTask:
                Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
                break;
            case DungeonType.tdLineup:
                Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<TDTeamWindow>));
                break;
            case DungeonType.tdShrineGoddess:
                Send.SendMsg(SendType.Restrict, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<TDStealWindow>));
                break;
            // A competition defeat does nothing. Any type not listed logs an error and takes no
            // other action.
            case DungeonType.tdCompetition:
                break;
            default:
                Debug.LogError("未处理:" + Singleton<CombatMgr>.Instance.dungeonType);
                break;
        }
    }
}
