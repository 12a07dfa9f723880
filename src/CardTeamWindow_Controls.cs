/*
 * Finds the team window's widgets in its prefab by path and wires their events once, from
 * OnInitUIControlLogic, and the window's other methods then read these fields. The paths are built
 * from loop indexes, so the prefab must hold one child per index: Pos0 up to Pos(BattleSitCount-1)
 * in the battle and enemy containers, Pos0 to Pos2 in the reserves, one cheer position per
 * cheerPosition entry, and one avatar row per StandType. Every toggle goes through BindToggle,
 * which sets its NGUI group and its change handler in one step.
 */
using UnityEngine;

public partial class CardTeamWindow : BaseWindowWrapper<CardTeamWindow>
{
    /// <summary>
    /// Binds the window once: back, save and honor-fight buttons, the team/cheer/hire tabs (one
    /// radio group) and the formation-view switch, the battle, reserve and cheer slots with their
    /// lock labels, fate lights and reserve positions, the camp filters of the card list, the
    /// formation view's portraits, the enemy team of an honor fight and the hire slots.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonBack = uiPrefab.GetChildControl<UIButton>("Btn_Back");
        EventDelegate.Add(buttonBack.onClick, CloseHandle);
        buttonRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        saveTeam = uiPrefab.GetChildControl<UIButton>("Btn_Save");
        EventDelegate.Add(saveTeam.onClick, SaveAndReturn);
        btnFightHonor = uiPrefab.GetChildControl<UIButton>("Btn_FightHonor");
        EventDelegate.Add(btnFightHonor.onClick, OnFightHonorClick);
        captainSkill = uiPrefab.GetChildControl<UILabelEx>("Lbl_CaptainSkill");
        powerValue = uiPrefab.GetChildControl<UILabelEx>("Lbl_Power");
        teamTitle1 = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
        teamTitle2 = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title2");
        sptListBg = uiPrefab.GetChildControl<UISprite>("Spt_ListBg");
        sptguardian = uiPrefab.GetChildControl<UISprite>("Btn_Guardian");
        // AddMissingComponent returns the UIButton already on the sprite or adds one, so the
        // guardian sprite becomes clickable whether or not the prefab gave it a button.
        EventDelegate.Add(NGUITools.AddMissingComponent<UIButton>(sptguardian.gameObject).onClick, ShowGuardianTeamBuff);
        sptGuardianLock = uiPrefab.GetChildControl<UISprite>("Btn_Guardian/Spt_Lock");

        tgeTable = uiPrefab.GetChildControl<UITable>("Tge_Table");
        // The three tabs share group 41, so NGUI keeps only one of them on. Each onChange handler
        // runs when its toggle turns on and also when it turns off.
        toggleTeam = BindToggle("Tge_Table/Tge_Team", 41, ChangeToTeam);
        toggleCheer = BindToggle("Tge_Table/Tge_Cheer", 41, ChangeToCheer);
        tgeFriendLeader = BindToggle("Tge_Table/Tge_FriendLeader", 41, ChangeToMercenary);
        // Group 0 puts the formation-view switch in no radio group, so it turns on and off by
        // itself, apart from the tabs.
        tgeTeamView = BindToggle("Tge_TeamView", 0, ChangeToBattlView);

        // One pass binds the player's battle slot i and the enemy's battle slot i together. Both
        // containers therefore need BattleSitCount positions, and every array indexed here must be
        // at least that long.
        for (int i = 0; i < BattleSitCount; i++)
        {
            battlePosition[i] = uiPrefab.GetChildControl<Transform>("Container_Battle/Pos" + i);
            unlockBattle[i] = battlePosition[i].GetChildControl<UILabelEx>("Lbl_Unlock");
            // Each slot gets its own fate-light group, bound to that slot's Fate child.
            battleFateList[i] = new UIFateLightGroup();
            battleFateList[i].InitGroup(battlePosition[i].GetChildControl<Transform>("Fate").gameObject);
            enemyBattlePosition[i] = uiPrefab.GetChildControl<Transform>("Container_Enemy/Battle/Pos" + i);
        }
        // The reserve is fixed at three places here. Every array filled in this loop is indexed by
        // the same place number, so place i, its lock label, its fate lights, its reserve
        // positions, its buff label and enemy reserve place i all line up.
        for (int i = 0; i < 3; i++)
        {
            reservePosition[i] = uiPrefab.GetChildControl<Transform>("Container_Reserve/Pos" + i);
            unlockReserve[i] = reservePosition[i].GetChildControl<UILabelEx>("Lbl_Unlock");
            reserveFateList[i] = new UIFateLightGroup();
            reserveFateList[i].InitGroup(reservePosition[i].GetChildControl<Transform>("Fate").gameObject);
            reservePos[i] = new ReservePosGroup();
            reservePos[i].InitGroup(reservePosition[i].GetChildControl<Transform>("ReservePos").gameObject);
            buffListView[i] = uiPrefab.GetChildControl<UILabelEx>("Container_Reserve/Lbl_Buff" + i);
            enemyReservePosition[i] = uiPrefab.GetChildControl<Transform>("Container_Enemy/Reserve/Pos" + i);
        }

        cheerGroup = uiPrefab.GetChildControl<TweenPosition>("Container_Cheer");
        cheerLocked = uiPrefab.GetChildControl<Transform>("Container_Cheer/Spt_Lock").gameObject;
        cheerUnlockLevel = uiPrefab.GetChildControl<UILabelEx>("Container_Cheer/Spt_Lock/Lbl_Level");
        starBuffRule = uiPrefab.GetChildControl<UIButton>("Container_Cheer/Btn_StarBuff");
        cheerStarNum = uiPrefab.GetChildControl<UILabelEx>("Container_Cheer/Lbl_StarNum");
        cheerStarProgress = uiPrefab.GetChildControl<UIProgressBar>("Container_Cheer/Pgb_Star");
        cheerBuffDesc = uiPrefab.GetChildControl<UILabelEx>("Container_Cheer/Lbl_BuffDesc");
        // The number of cheer slots follows cheerPosition's length. Each slot's unlock group is
        // filled at once from RefCheerCondition by the same index, so condition i belongs to Pos
        // i.
        for (int i = 0; i < cheerPosition.Length; i++)
        {
            cheerPosition[i] = uiPrefab.GetChildControl<Transform>("Container_Cheer/Pos" + i);
            unlockCheer[i] = new UnlockCheerGroup();
            unlockCheer[i].InitGroup(cheerPosition[i].GetChildControl<Transform>("Unlock").gameObject);
            unlockCheer[i].SetGroupValue(RefCheerCondition.GetCheerCondition(i));
        }

        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_CardList/Panel"));
        cardListView.ItemClickEvent = AddCardToTeam;
        cardListView.ItemWrapEnterEvent = EnterListView;
        cardListView.ItemWrapOutEvent = OutListView;
        // The handlers are matched to toggleViewList by index: Tge_Camp0 gets the all-camps filter
        // and Tge_Camp1 to Tge_Camp4 get camps 1 to 4. toggleViewList must therefore have no more
        // than five entries.
        EventDelegate.Callback[] camps = { ChangeToCampAll, ChangeToCamp1, ChangeToCamp2, ChangeToCamp3, ChangeToCamp4 };
        for (int i = 0; i < toggleViewList.Length; i++)
            toggleViewList[i] = BindToggle("Camp/Tge_Camp" + i, 42, camps[i]);

        // Enum names become path segments. Each StandType value names a child of
        // Container_TeamView that holds Spt_Avatar0 onward, and battleAvatarMap maps that stand to
        // its row of BattleSitCount sprites.
        foreach (StandType stand in System.Enum.GetValues(typeof(StandType)))
        {
            UISprite[] row = new UISprite[BattleSitCount];
            for (int i = 0; i < row.Length; i++)
                row[i] = uiPrefab.GetChildControl<UISprite>("Container_TeamView/" + stand + "/Spt_Avatar" + i);
            battleAvatarMap[stand] = row;
        }
        // In the formation view the reserve shows name labels, not sprites, one per
        // reserveAvatarList element.
        for (int i = 0; i < reserveAvatarList.Length; i++)
            reserveAvatarList[i] = uiPrefab.GetChildControl<UILabelEx>("Container_TeamView/Reserve/Lbl_Name" + i);

        enemyGo = uiPrefab.GetChildControl<Transform>("Container_Enemy").gameObject;
        lblEnemyBattlePower = uiPrefab.GetChildControl<UILabel>("Container_Enemy/Lbl_Power");
        enemyPlayerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Enemy/PlayerGroup").gameObject);

        InitFriendLeader();
    }

    /// <summary>
    /// Looks up a toggle by path, puts it in _group (0 means no group), adds _onChange to its
    /// change list and returns the toggle for the caller's field.
    /// </summary>
    UIToggle BindToggle(string _path, int _group, EventDelegate.Callback _onChange)
    {
        UIToggle toggle = uiPrefab.GetChildControl<UIToggle>(_path);
        toggle.group = _group;
        EventDelegate.Add(toggle.onChange, _onChange);
        return toggle;
    }
}
