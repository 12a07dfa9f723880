/*
 * Builds three activity panels: a seven-day login reward list, a shared per-day reward model, and
 * a monthly sign-in panel. The login panel turns ActivityMgr.sevenLoginData into a list of
 * DayLoginRwdInfo entries, deriving each day's button state from the picked-up and can-pick-up
 * lists. It shows these in pooled LoginRwdGroup rows made from a hidden template, and a row's Get
 * button sends the pick-up request for its day. Both panels register network handlers on open and
 * remove them on close, and each server reply calls Refresh to redraw from ActivityMgr state.
 */
using System.Collections.Generic;
using c2g;
using core;
using CrystalNetClient;
using UnityEngine;

//七登活动界面
class ActivitySevenLogin : ActivitySubWindow
{
    public class LoginRwdGroup : UIGroup
    {
        /// <summary>
        /// Each day row has five reward slots, and a day with more rewards shows only the first
        /// five.
        /// </summary>
        private const int MAX_ITEM_COUNT = 5;
        public UILabelEx lblDay;
        public UIButton btnGet;
        public UIButton btnTomorrowGet;
        public GameObject gotDone;
        public UIButton btnGetAgain;

        public DayLoginRwdInfo rwdInfo;

        public BagItemGroup[] itemGroupList = new BagItemGroup[MAX_ITEM_COUNT];
        public UISprite[] sptGotDoneMark = new UISprite[MAX_ITEM_COUNT];

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            lblDay = _parent.GetChildControl<UILabelEx>("Lbl_Time");
            btnGet = _parent.GetChildControl<UIButton>("Btn_Get");
            EventDelegate.Set(btnGet.onClick, OnGetSevenLoginReward);
            btnTomorrowGet = _parent.GetChildControl<UIButton>("Btn_TomorrowGet");
            gotDone = _parent.GetChildControl<Transform>("Btn_GetDone").gameObject;
            btnGetAgain = _parent.GetChildControl<UIButton>("Btn_GetAgain");

            
            for (int index = 0; index < itemGroupList.Length; ++index)
            {
                string rwdJ = string.Format("RewardList/Reward{0}", index + 1);
                BagItemGroup grp = new BagItemGroup();
                grp.InitGroup(_parent.GetChildControl<Transform>(rwdJ).gameObject);
                itemGroupList[index] = grp;
                sptGotDoneMark[index] = grp.parent.GetChildControl<UISprite>("Spt_GetDone");
            }
        }

        public void SetGroupValue(DayLoginRwdInfo _rwdInfo)
        {
            // A null entry leaves the row showing its previous data.
            if (_rwdInfo == null)
            {
                return;
            }
            rwdInfo = _rwdInfo;
            lblDay.text = string.Format(GameMessage.GetLang("$Win_Act_SeventLogin_DayIdx"), _rwdInfo.dayIdx);
            List<RewardStruct> itemlist = _rwdInfo.itemList;
            int max = Mathf.Min(itemGroupList.Length, itemlist.Count);
            for (int i = 0; i < max; ++i)
            {
                itemGroupList[i].parent.SetActive(true);
                RewardStruct rwd = itemlist[i];
                itemGroupList[i].SetData(rwd);
                itemGroupList[i].SetCount(rwd.count.ToString());
                // Counts above 99999 use a smaller font so that long numbers fit the slot.
                itemGroupList[i].itemNumber.fontSize = rwd.count > 99999 ? 32 : 40;
                // The first three slots open their item tip to the right and the later slots open
                // it to the left.
                itemGroupList[i].UseItemTips(i <= 2 ? UIWidget.Pivot.Right : UIWidget.Pivot.Left);
                sptGotDoneMark[i].gameObject.SetActive(_rwdInfo.gotDone);
                sptGotDoneMark[i].type = rwd.IsChip() ? UIBasicSprite.Type.Advanced : UIBasicSprite.Type.Sliced;
            }
            
            // Slots past the day's reward count are hidden so that a row reused from a longer day
            // shows no stale items.
            for (int i = max; i < itemGroupList.Length; ++i)
            {
                itemGroupList[i].parent.SetActive(false);
            }

            // Exactly one of the four buttons is shown, chosen by the day's btnStatua.
            btnGet.gameObject.SetActive(_rwdInfo.btnStatua == eLoginBtnType.Get);
            btnTomorrowGet.gameObject.SetActive(_rwdInfo.btnStatua == eLoginBtnType.TomorrowGet);
            gotDone.SetActive(_rwdInfo.btnStatua == eLoginBtnType.GotDone);
            btnGetAgain.gameObject.SetActive(_rwdInfo.btnStatua == eLoginBtnType.GetAgain);
            // Row names sort uncollected days ('a') before collected ones ('b') and then by day
            // number, zero-padded to 10 digits. For example, day 3 is "a0000000003" before
            // collection and "b0000000003" after.
            parent.name = string.Format("{0}{1}", _rwdInfo.gotDone ? 'b' : 'a', rwdInfo.dayIdx.ToString("D10"));
        }

        public void OnGetSevenLoginReward()
        {
            // Asks to collect this row's day. The reply arrives at OnPickUpLoginPrizeRet on the
            // outer panel.
            PluginSingleton<ActivityMgr>.Instance.PickUpLoginPrize((int)PickUpLoginPrizeType.Normal, rwdInfo.dayIdx);
        }
    }

    private const ushort MSG_MODULE_ID = 2;

    private GameObject rwdGroupTemplate;
    private ViewCardGroup viewCard;
    private List<LoginRwdGroup> rwdGroupList = new List<LoginRwdGroup>();
    private UIButton btnRule;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // Clears the row pool so that rows are rebuilt from the template by the next
        // RefreshRwardList.
        rwdGroupList.Clear();
        string path = "UISv_Login/Panel";
        rewardPanel = uiPrefab.GetChildControl<UIPanel>(path);
        rewardTable = uiPrefab.GetChildControl<UITable>(path + "/UIGrid");
        rewardScroll = uiPrefab.GetChildControl<UIScrollView>(path);
        rwdGroupTemplate = uiPrefab.GetChildControl<Transform>("Prefab_Reward_Template").gameObject;
        // The template stays hidden and is only cloned. Clones are shown when they are used.
        rwdGroupTemplate.SetActive(false);
        subUIPanels.Add(rewardPanel);
        
        viewCard = new ViewCardGroup();
        viewCard.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_CardView").gameObject);
        RefreshViewCard();

        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        EventDelegate.Set(btnRule.onClick, OnRuleClick);
    }

    private void OnRuleClick()
    {
        BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.SevenLoginText);
    }

    #region 基类
    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 119, OnLoginPrizeInforRet);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 120, OnPickUpLoginPrizeRet);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 119, OnLoginPrizeInforRet);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 120, OnPickUpLoginPrizeRet);
    }

    protected override void Refresh()
    {
        base.Refresh();
        RefreshRwardList();      
    }

    private void RefreshViewCard()
    {
        // The card shown is read from the "SevenLoginRewardCardID" setting, with 1034 used when
        // the setting is absent. The card is shown at level 1, and its first StarLevel entry is
        // used as the star level only when there are at least two entries.
        RefCard card = RefCard.GetCardData(RefGeneral.GetIntValue("SevenLoginRewardCardID", 1034));
        if (card == null)
        {
            return;
        }
        
        CardInfo info = new CardInfo();
        info.level = 1;
        if (card.StarLevel.Count >= 2)
        {
            info.starLevel = card.StarLevel[0];
        }
        info.cardData = card;

        viewCard.SetCardGroupValue(info, this);
    }

    /// <summary>
    /// Reuses existing rows and creates new ones from the template under the table only when there
    /// are more days than rows. Leftover rows are hidden, and the table is asked to reposition on
    /// its next update.
    /// </summary>
    private void RefreshRwardList()
    {
        List<DayLoginRwdInfo> rwdInfoList = GetSevenLoginRwdInfoList();
        for (int index = 0; index < rwdInfoList.Count; ++index )
        {
            if (index >= rwdGroupList.Count)
            {
                LoginRwdGroup grp = new LoginRwdGroup();
                GameObject parent = NGUITools.AddChild(rewardTable.gameObject, rwdGroupTemplate);
                grp.InitGroup(parent);
                rwdGroupList.Add(grp);
            }
            rwdGroupList[index].parent.SetActive(true);
            rwdGroupList[index].SetGroupValue(rwdInfoList[index]);
        }
        for (int index = rwdInfoList.Count; index < rwdGroupList.Count; ++index)
        {
            rwdGroupList[index].parent.SetActive(false);
        }
        rewardTable.repositionNow = true;
    }

    private List<DayLoginRwdInfo> GetSevenLoginRwdInfoList()
    {
        List<DayLoginRwdInfo> rwdList = new List<DayLoginRwdInfo>();
        core.LoginPrizeInfo.data data = PluginSingleton<ActivityMgr>.Instance.sevenLoginData;
        // Only data with id 1 produces rows, and any other id gives an empty list, which hides
        // every row.
        if (data.id != 1)
        {
            return rwdList;
        }
        // canGetIdx is the 0-based index of the first day that cannot be claimed yet. It is 1 by
        // default and equals the picked-up count when canPickUp starts with 0. Otherwise, when
        // something has been picked up, it is one more than the picked-up count.
        int canGetIdx = 1;
        if (data.canPickUp.Count > 0 && data.canPickUp[0] == 0)
        {
            canGetIdx = data.pickedUp.Count;
        }
        else if (data.pickedUp.Count > 0)
        {
            canGetIdx = data.pickedUp.Count + 1;
        }

        DayLoginRwdInfo rwd = null;
        for (int index = 0; index < data.prizeList.Count; ++index)
        {
            rwd = new DayLoginRwdInfo();
            rwd.dayIdx = index + 1;
            rwd.itemList = RefReward.GetRewardList(data.prizeList[index]);
            rwd.gotDone = false;
            // Example: pickedUp [1,1] with canPickUp [1] gives canGetIdx 3, so days 1 and 2 are
            // GotDone, day 3 is Get, day 4 is TomorrowGet and later days are GetAgain. With
            // canPickUp [0], canGetIdx is 2, so day 3 becomes TomorrowGet.
            if (index >= canGetIdx + 1)
            {
                rwd.btnStatua = eLoginBtnType.GetAgain;
            }
            else if (index >= canGetIdx)
            {
                rwd.btnStatua = eLoginBtnType.TomorrowGet;
            }
            else if (index < canGetIdx && data.pickedUp.Count > index && data.pickedUp[index] == 1)
            {
                rwd.btnStatua = eLoginBtnType.GotDone;
                rwd.gotDone = true;
            }
            else
            {
                rwd.btnStatua = eLoginBtnType.Get;
            }
            rwdList.Add(rwd);
        }
        return rwdList;
    }
    #endregion

    #region 协议回调
    private void OnLoginPrizeInforRet(NetworkPacket msg)
    {
        Refresh();
    }

    private void OnPickUpLoginPrizeRet(NetworkPacket msg)
    {
        // The list is redrawn before the reward window opens. The window shows the prize ids from
        // the reply.
        Refresh();

        S_PickUpLoginPrize.data data = msg.GetPacketData<S_PickUpLoginPrize.data>();
        BaseWindowWrapper<GetRewardWindow>.Open();
        BaseWindowWrapper<GetRewardWindow>.instance.SetData(data.prizeId);
    }
    #endregion

}

//单天可领奖状态
public class DayLoginRwdInfo
{
    public int dayIdx = 0;
    public bool gotDone = false;
    public List<RewardStruct> itemList = new List<RewardStruct>();
    /// <summary>
    /// New entries default to GetAgain until GetSevenLoginRwdInfoList sets a state.
    /// </summary>
    public eLoginBtnType btnStatua = eLoginBtnType.GetAgain;
}

/// <summary>
/// Monthly sign-in panel whose sign button sends the sign-in request to ActivityMgr directly, with
/// Refresh redrawing from ActivityMgr state.
/// </summary>
public class ActivitySingIn : ActivitySubWindow
{
    private const ushort MSG_MODULE_ID = 2;

    public UILabelEx lblCurMonth;
    public UILabelEx lblSignedCount;
    public UIButton btnSign;

    private SignInGroup signInGroup = new SignInGroup();
    public int curMonth = -1;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        lblCurMonth = uiPrefab.GetChildControl<UILabelEx>("Lbl_TitleNum");
        lblSignedCount = uiPrefab.GetChildControl<UILabelEx>("Lbl_CountSignNUM");
        btnSign = uiPrefab.GetChildControl<UIButton>("Btn_Sign");
        EventDelegate.Set(btnSign.onClick, PluginSingleton<ActivityMgr>.Instance.Send_SignIn);
        GameObject parent = uiPrefab.GetChildControl<Transform>("UISv_SignList").gameObject;
       
        signInGroup.InitGroup(parent);

        rewardPanel = parent.GetChildControl<UIPanel>("Panel");
        subUIPanels.Add(rewardPanel);
    }

    #region 基类
    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 112, OnLoadSignInList);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 113, OnSignIn);       
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 112, OnLoadSignInList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 113, OnSignIn);
    }

    protected override void Refresh()
    {
        base.Refresh();
        // The sign button and its highlight effect are shown only while the player has not signed
        // today.
        btnSign.gameObject.SetActive(!PluginSingleton<ActivityMgr>.Instance.signedToday);
        if (!PluginSingleton<ActivityMgr>.Instance.signedToday)
        {
            UIWidgetEffect.BeginEffect(this, "UI_Universalbutton_1", btnSign.gameObject, true);
        }
        else
        {
            UIWidgetEffect.StopEffect(btnSign.gameObject);
        }
        lblSignedCount.text = GameMessage.GetLang("HaveChance", PluginSingleton<ActivityMgr>.Instance.signInCount);

        // When ruPlural is set, the count label uses one of three language keys picked by
        // GetRuLang from the sign-in count.
        if (PluginSingleton<VersionMgr>.Instance.ruPlural)
        {
            lblSignedCount.text = GameMessage.GetLang(GameMessage.GetRuLang
                (PluginSingleton<ActivityMgr>.Instance.signInCount, "HaveChance", "HaveChance_2", "HaveChance_3"),
                PluginSingleton<ActivityMgr>.Instance.signInCount);
        }

        // The month comes from server time. If there is no sign-in config or reward info for that
        // month, Refresh returns early and the month label and list keep their previous contents.
        curMonth = PluginSingleton<VersionMgr>.Instance.serverNow.Month;
        RefSignInInfo reference = RefSignInInfo.GetRef(curMonth);
        if (reference == null)
        {
            return;
        }

        SignRwdInfo info = PluginSingleton<ActivityMgr>.Instance.GetSignRwdInfo(curMonth);
        if (info == null)
        {
            return;
        }

        // Month titles are language keys built from the month number, for example
        // "Act_Sing_Month_3" for March.
        lblCurMonth.text = GameMessage.GetLang(string.Format("Act_Sing_Month_{0}", curMonth));
        signInGroup.RefreshList(info, reference, PluginSingleton<ActivityMgr>.Instance.signInCount);
    }
    #endregion

    #region 协议回调
    private void OnLoadSignInList(NetworkPacket _msg)
    {
        Refresh();
    }

    private void OnSignIn(NetworkPacket _msg)
    {
        Refresh();
    }
    #endregion

}
