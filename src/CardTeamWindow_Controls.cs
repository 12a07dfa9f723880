using UnityEngine;

public partial class CardTeamWindow : BaseWindowWrapper<CardTeamWindow>
{
    /// <summary>
    /// Binds the team screen once: the battle, reserve and cheer slots with their fate lights and
    /// lock labels, the card list with its camp toggles, the team/cheer/formation/hire toggles,
    /// the save, back and fight buttons, and the enemy panel of the honor fights.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonBack = uiPrefab.GetChildControl<UIButton>("Btn_Back");
        EventDelegate.Set(buttonBack.onClick, CloseHandle);
        buttonRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        saveTeam = uiPrefab.GetChildControl<UIButton>("Btn_SaveTeam");
        EventDelegate.Set(saveTeam.onClick, SaveAndReturn);
        captainSkill = uiPrefab.GetChildControl<UILabelEx>("Lbl_CaptainSkill");
        powerValue = uiPrefab.GetChildControl<UILabelEx>("Lbl_Power");
        teamTitle1 = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title1");
        teamTitle2 = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title2");
        for (int i = 0; i < BattleSitCount; i++)
        {
            battlePosition[i] = uiPrefab.GetChildControl<Transform>("Battle/Pos" + (i + 1));
            unlockBattle[i] = uiPrefab.GetChildControl<UILabelEx>("Battle/Pos" + (i + 1) + "/Lbl_Unlock");
            battleFateList[i] = new UIFateLightGroup();
            battleFateList[i].InitGroup(uiPrefab.GetChildControl<Transform>("Battle/Pos" + (i + 1) + "/Fate").gameObject);
            enemyBattlePosition[i] = uiPrefab.GetChildControl<Transform>("Enemy/Battle/Pos" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            reservePosition[i] = uiPrefab.GetChildControl<Transform>("Reserve/Pos" + (i + 1));
            unlockReserve[i] = uiPrefab.GetChildControl<UILabelEx>("Reserve/Pos" + (i + 1) + "/Lbl_Unlock");
            reserveFateList[i] = new UIFateLightGroup();
            reserveFateList[i].InitGroup(uiPrefab.GetChildControl<Transform>("Reserve/Pos" + (i + 1) + "/Fate").gameObject);
            reservePos[i] = new ReservePosGroup();
            reservePos[i].InitGroup(uiPrefab.GetChildControl<Transform>("Reserve/Pos" + (i + 1) + "/ReservePos").gameObject);
            buffListView[i] = uiPrefab.GetChildControl<UILabelEx>("Buff/Lbl_Buff" + (i + 1));
            enemyReservePosition[i] = uiPrefab.GetChildControl<Transform>("Enemy/Reserve/Pos" + (i + 1));
        }
        for (int i = 0; i < PluginSingleton<GeneralDefine>.Instance.MaxCheerCount; i++)
        {
            cheerPosition[i] = uiPrefab.GetChildControl<Transform>("Cheer/Pos" + (i + 1));
            unlockCheer[i] = new UnlockCheerGroup();
            unlockCheer[i].InitGroup(uiPrefab.GetChildControl<Transform>("Cheer/Pos" + (i + 1) + "/Lock").gameObject);
        }
        cheerGroup = uiPrefab.GetChildControl<TweenPosition>("Cheer");
        cheerLocked = uiPrefab.GetChildControl<Transform>("Cheer/Spt_Locked").gameObject;
        starBuffRule = uiPrefab.GetChildControl<UIButton>("Cheer/Btn_StarBuffRule");
        cheerUnlockLevel = uiPrefab.GetChildControl<UILabelEx>("Cheer/Lbl_UnlockLevel");
        cheerStarNum = uiPrefab.GetChildControl<UILabelEx>("Cheer/Lbl_StarNum");
        cheerStarProgress = uiPrefab.GetChildControl<UIProgressBar>("Cheer/Pgb_Star");
        cheerBuffDesc = uiPrefab.GetChildControl<UILabelEx>("Cheer/Lbl_BuffDesc");
        tgeTable = uiPrefab.GetChildControl<UITable>("Tge_Table");
        toggleTeam = uiPrefab.GetChildControl<UIToggle>("Tge_Table/Tge_Team");
        EventDelegate.Add(toggleTeam.onChange, ChangeToTeam);
        toggleCheer = uiPrefab.GetChildControl<UIToggle>("Tge_Table/Tge_Cheer");
        EventDelegate.Add(toggleCheer.onChange, ChangeToCheer);
        tgeTeamView = uiPrefab.GetChildControl<UIToggle>("Tge_Table/Tge_TeamView");
        EventDelegate.Add(tgeTeamView.onChange, ChangeToBattlView);
        tgeFriendLeader = uiPrefab.GetChildControl<UIToggle>("Tge_Table/Tge_FriendLeader");
        EventDelegate.Add(tgeFriendLeader.onChange, ChangeToMercenary);
        EventDelegate.Callback[] camps = { ChangeToCampAll, ChangeToCamp1, ChangeToCamp2, ChangeToCamp3, ChangeToCamp4 };
        for (int i = 0; i < toggleViewList.Length; i++)
        {
            toggleViewList[i] = uiPrefab.GetChildControl<UIToggle>("Type/Tge_" + (i + 1));
            EventDelegate.Add(toggleViewList[i].onChange, camps[i]);
        }
        sptListBg = uiPrefab.GetChildControl<UISprite>("Spt_ListBg");
        sptguardian = uiPrefab.GetChildControl<UISprite>("Spt_Guardian");
        EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(sptguardian.gameObject).onClick, ShowGuardianTeamBuff);
        sptGuardianLock = uiPrefab.GetChildControl<UISprite>("Spt_Guardian/Spt_Lock");
        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_HeroList/Panel"));
        cardListView.ItemClickEvent = AddCardToTeam;
        cardListView.ItemWrapEnterEvent = EnterListView;
        cardListView.ItemWrapOutEvent = OutListView;
        foreach (StandType stand in System.Enum.GetValues(typeof(StandType)))
        {
            UISprite[] row = new UISprite[BattleSitCount];
            for (int i = 0; i < row.Length; i++)
                row[i] = uiPrefab.GetChildControl<UISprite>("TeamView/" + stand + "/Spt_Avatar" + (i + 1));
            battleAvatarMap[stand] = row;
        }
        for (int i = 0; i < reserveAvatarList.Length; i++)
            reserveAvatarList[i] = uiPrefab.GetChildControl<UILabelEx>("TeamView/Reserve/Lbl_Name" + (i + 1));
        enemyGo = uiPrefab.GetChildControl<Transform>("Enemy").gameObject;
        lblEnemyBattlePower = uiPrefab.GetChildControl<UILabel>("Enemy/Lbl_Power");
        enemyPlayerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Enemy/PlayerGroup").gameObject);
        btnFightHonor = uiPrefab.GetChildControl<UIButton>("Enemy/Btn_Fight");
        EventDelegate.Set(btnFightHonor.onClick, OnFightHonorClick);
        InitFriendLeader();
    }
}
