using UnityEngine;

/// <summary>
/// The hero trials screen (exp and gold trials), opened beside the resource bar: each trial shows
/// its tries left (ChallengeMgr's trial info, asked for on opening); its fight button starts the
/// trial on its level with the saved team (the dungeon bus message 15: level, trial kind).
/// </summary>
public class TrialSelectWindow : ScreenWindow<TrialSelectWindow>
{
    UILabelEx expTimes;
    UILabelEx goldTimes;

    public TrialSelectWindow() : base(ToggleWindow.Trail)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        expTimes = uiPrefab.GetChildControl<UILabelEx>("Container_Exp/Lbl_Times");
        goldTimes = uiPrefab.GetChildControl<UILabelEx>("Container_Gold/Lbl_Times");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Container_Exp/Btn_Fight").onClick,
            () => Send.SendMsg((SendType)15, PluginSingleton<GeneralDefine>.Instance.TrailExpLevelID, (int)TrialLevelType.Trial_Exp));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Container_Gold/Btn_Fight").onClick,
            () => Send.SendMsg((SendType)15, PluginSingleton<GeneralDefine>.Instance.TrailGoldLevelID, (int)TrialLevelType.Trial_Gold));
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        WinMsg.RegisterMsg(WinMsgType.CHALLENGE_UPDATE, OnTrialInfo);
        PluginSingleton<ChallengeMgr>.Instance.Query_TrialInfo();
    }

    protected override void OnPreClose()
    {
        WinMsg.UnregisterMsg(WinMsgType.CHALLENGE_UPDATE, OnTrialInfo);
        base.OnPreClose();
    }

    void OnTrialInfo(object[] _objs)
    {
        expTimes.text = GameMessage.GetLang("Trial_RemainTimes", PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.expRemainTimes);
        goldTimes.text = GameMessage.GetLang("Trial_RemainTimes", PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.goldRemainTimes);
    }
}
