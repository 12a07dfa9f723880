/*
 * Declares the widget references, slot arrays and mode state that the window's other parts share,
 * plus small button and toggle handlers. Cheer arrays are sized from GeneralDefine.MaxCheerCount
 * when the fields are set up, battle arrays from BattleSitCount, and reserve arrays are fixed at
 * 3. Each camp handler sets the list's camp filter when its own toggle turns on.
 */
using UnityEngine;

public partial class CardTeamWindow : BaseWindowWrapper<CardTeamWindow>
{
    UIButton buttonBack;
    UIButton buttonRule;
    UIButton saveTeam;
    UILabelEx captainSkill;
    UILabelEx powerValue;
    UILabelEx teamTitle1;
    UILabelEx teamTitle2;
    GameObject cheerLocked;
    UIButton starBuffRule;
    UILabelEx cheerUnlockLevel;
    UILabelEx cheerStarNum;
    UIProgressBar cheerStarProgress;
    UILabelEx cheerBuffDesc;
    UITable tgeTable;
    UIToggle toggleTeam;
    UIToggle toggleCheer;
    UIToggle tgeTeamView;
    UIToggle tgeFriendLeader;
    TweenPosition cheerGroup;
    UnityEngine.Transform[] battlePosition = new UnityEngine.Transform[BattleSitCount];
    /// <summary>
    /// Sized once when the fields are set up, so MaxCheerCount must already be set by then and must
    /// stay the same afterwards.
    /// </summary>
    UnityEngine.Transform[] cheerPosition = new UnityEngine.Transform[PluginSingleton<GeneralDefine>.Instance.MaxCheerCount];
    UITeamCardGroup[] cheerListView = new UITeamCardGroup[PluginSingleton<GeneralDefine>.Instance.MaxCheerCount];
    private UISprite sptListBg;
    private UISprite sptguardian;
    private UISprite sptGuardianLock;
    private WrapCardListViewer<UIChangeTeamGroup> cardListView = new WrapCardListViewer<UIChangeTeamGroup>();
    /// <summary>
    /// Public because ReservePosGroup reads it through the window instance.
    /// </summary>
    public CardTeamData teamData;
    private UIToggle[] toggleViewList = new UIToggle[5];
    /// <summary>
    /// One-shot mode flags: the open methods set them, and OnOpen reads them and then clears them.
    /// </summary>
    private bool isOpenFriendLeader;
    private bool isOpenHonorTeam;
    private TeamType curTeamType;
    private ArenaOpponentInfo enemyInfo;

    private UILabel lblEnemyBattlePower;
    private UITeamCardGroup[] enemyBattleListView = new UITeamCardGroup[BattleSitCount];
    private UnityEngine.Transform[] enemyBattlePosition = new UnityEngine.Transform[BattleSitCount];
    private UITeamCardGroup[] enemyReserveListView = new UITeamCardGroup[3];
    private UnityEngine.Transform[] enemyReservePosition = new UnityEngine.Transform[3];
    private UIButton btnFightHonor;
    UIPlayerGroup enemyPlayerGroup = new UIPlayerGroup();//敌方玩家信息
    public GloryArenaType gloryArenaType = GloryArenaType.None;
    private GameObject enemyGo;
    private UILabelEx[] buffListView = new UILabelEx[3];
    private UILabelEx[] unlockBattle = new UILabelEx[BattleSitCount];
    private UILabelEx[] unlockReserve = new UILabelEx[3];
    private ReservePosGroup[] reservePos = new ReservePosGroup[3];
    private UnityEngine.Transform[] reservePosition = new UnityEngine.Transform[3];
    private UITeamCardGroup[] reserveListView = new UITeamCardGroup[3];
    private UnlockCheerGroup[] unlockCheer = new UnlockCheerGroup[PluginSingleton<GeneralDefine>.Instance.MaxCheerCount];
    /// <summary>
    /// Set by OpenHire and used by CheckFight, Send_Fight and the mercenary refresh.
    /// </summary>
    private int levelId;

    private void SaveAndReturn()
    {
        // OnReturn is passed as the save callback, so the window returns from inside that
        // callback.
        teamData.SaveTeamMembers(OnReturn, false);
    }

    private void ChangeToCampAll()
    {
        // Toggle groups call each handler on both on and off changes. Only the handler whose
        // toggle turned on writes the filter; index 0 shows all camps.
        if (toggleViewList[0].value)
        {
            cardListView.ToggleCampType = CampType.Null;
        }
    }

    private void ChangeToCamp1()
    {
        if (toggleViewList[1].value)
        {
            cardListView.ToggleCampType = CampType.GOD;
        }
    }

    private void ChangeToCamp2()
    {
        if (toggleViewList[2].value)
        {
            cardListView.ToggleCampType = CampType.HUMAN;
        }
    }

    private void ChangeToCamp3()
    {
        if (toggleViewList[3].value)
        {
            cardListView.ToggleCampType = CampType.VAMPIRE;
        }
    }

    private void ChangeToCamp4()
    {
        if (toggleViewList[4].value)
        {
            cardListView.ToggleCampType = CampType.GRIFFIN;
        }
    }

    private void ShowGuardianTeamBuff()
    {
        // The guardian buff panel opens only when the TeamGuardian function is unlocked.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TeamGuardian, true))
        {
            BaseWindowWrapper<TeamGuardianWindow>.instance.OnShowGuardianTeambuff(teamData);
        }
    }
}
