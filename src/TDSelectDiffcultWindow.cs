/*
 * Shows up to three mines of one resource type and difficulty for guild TD and lets the player
 * sweep or fight each one. OpenWindow stores the type and the static elite flag, then Open runs
 * OnPreOpen, which registers two packet handlers and the defend message, loads and sorts the
 * matching mines and requests their info by ID. Each info reply redraws the title, the held-mine
 * count and the mine groups. A sweep reply redraws too and, on success, plays an effect before
 * showing the rewards. OnPreClose removes the handlers again.
 */
using UnityEngine;
public class TDSelectDiffcultWindow : BaseWindowWrapper<TDSelectDiffcultWindow>
{
    private UnityEngine.GameObject   sweepRusultEffectGo;
    private UILabelEx lblTitle;
    private UILabelEx lblNowStatus;
    private string resultEffectName = "UI_Completesweep";
    private MineType type;
    /// <summary>
    /// Static so MineDetailGroup can read it as TDSelectDiffcultWindow.isElit; every OpenWindow
    /// call overwrites it, so it holds the last value passed.
    /// </summary>
    private static bool isElit;

    /// <summary>
    /// One group per mine slot, built once in OnInitUIControlLogic; RefreshWindow fills them in the
    /// order of minesList.
    /// </summary>
    System.Collections.Generic.List<MineDetailGroup> detailGroupList = new System.Collections.Generic.List<MineDetailGroup>();
    System.Collections.Generic.List<RefTDMine> minesList = new System.Collections.Generic.List<RefTDMine>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // Cleared first so a repeated init does not leave stale groups ahead of the new ones.
        this.detailGroupList.Clear();
        var closeBtn = uiPrefab.GetChildControl<UIButtonEx>("Btn_Close");
        EventDelegate.Set(closeBtn.onClick, Close);

        lblTitle = uiPrefab.GetChildControl<UILabelEx>("Spt_Title/Lbl_Title");
        lblNowStatus = uiPrefab.GetChildControl<UILabelEx>("Lbl_Now");

        // Child objects are named "00", "01" and "02"; the number of groups made here caps how
        // many mines RefreshWindow can show.
        for (int i = 0; i < 3; i++)
        {
            string _name = string.Format("0{0}",i);
            var group = new MineDetailGroup();
            group.InitGroup(uiPrefab.GetChildControl<UnityEngine.Transform>(_name).gameObject);
            this.detailGroupList.Add(group);
        }

        this.sweepRusultEffectGo = uiPrefab.GetChildControl<UnityEngine.Transform>("SweepRusultEffct").gameObject;
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Registered on every open and removed in OnPreClose, so replies reach this window only
        // while it is open.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)Protocol.GUILD_TD, (int)c2g.Protocol.GUILD_TD.GET_MINE_INFO, S1229_GuildTD_MineInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)Protocol.GUILD_TD, (int)c2g.Protocol.GUILD_TD.SEARCH_MINE, S1228_GuildTD_SweepMine);
        WinMsg.RegisterMsg(WinMsgType.TD_TEAM_GO_DEFEND, OnTDMineGoDefend);

        // Reads the type and elite flag that OpenWindow sets just before Open, so OpenWindow is
        // the entry point that makes this list correct.
        this.minesList = RefTDMine.GetRefTDMineList(this.type, isElit);
        this.minesList.Sort(RefTDMine.Sort);

        System.Collections.Generic.List<int> _ids = new System.Collections.Generic.List<int>();
        for (int i = 0; i < this.minesList.Count; i++)
        {
            _ids.Add(this.minesList[i].ID);
        }
        // The reply arrives in S1229_GuildTD_MineInfo, which does the first draw; nothing is drawn
        // in this method.
        PluginSingleton<GuildTDMgr>.Instance.Send_C1229_GuildTD_MineInfo(_ids);
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)Protocol.GUILD_TD, (int)c2g.Protocol.GUILD_TD.GET_MINE_INFO, S1229_GuildTD_MineInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)Protocol.GUILD_TD, (int)c2g.Protocol.GUILD_TD.SEARCH_MINE, S1228_GuildTD_SweepMine);
        WinMsg.UnregisterMsg(WinMsgType.TD_TEAM_GO_DEFEND, OnTDMineGoDefend);
    }
    protected override void OnOpen()
    {
        base.OnOpen();
    }
    protected override void OnClose()
    {
        base.OnClose();
    }

    public void OpenWindow(MineType _type, bool _isElit)
    {
        this.type = _type;
        // Set before Open because OnPreOpen uses both values to choose the mines.
        isElit = _isElit;
        Open();
    }

    void RefreshWindow()
    {
        RefVIP vip = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel;
        // Picks the localization key for the difficulty, with a separate key pair when ruUIChange
        // is set.
        var name = isElit?"AdventureType_Elite":"Normal";
        if (PluginSingleton<VersionMgr>.Instance.ruUIChange)
            name = isElit ? "AdventureType_Elite_ru" : "Normal_ru";
        this.lblTitle.text = string.Format("{0} {1}"
            , GameMessage.GetLang(name)
            , GameMessage.GetLang(this.type.ToString()));

        string _nowTimes = string.Empty;
        // The held-mine count is shown plain while below the VIP limit; at or above it the count
        // is wrapped in NGUI color markup, e.g. count 3 with limit 3 gives "[FF0000]3[-]", shown
        // in red.
        if (PluginSingleton<GuildTDMgr>.Instance.tdMineInfos.Count < vip.OpenMine_LimitNum)
        {
            _nowTimes = PluginSingleton<GuildTDMgr>.Instance.tdMineInfos.Count.ToString();
        }
        else
        {
            _nowTimes = string.Format("{0}{1}[-]"
                , "[FF0000]"
                , PluginSingleton<GuildTDMgr>.Instance.tdMineInfos.Count);
        }
        this.lblNowStatus.text = GameMessage.GetLang("MineOccupyStatus", _nowTimes, vip.OpenMine_LimitNum);

        // Mines beyond the number of groups are not shown; with three groups and five mines only
        // the first three in sorted order appear.
        for (int i = 0; i < minesList.Count; i++)
        {
            if (i >= detailGroupList.Count)
                break;
            this.detailGroupList[i].SetGroupValue(this.minesList[i],false,i);
        }
    }

    /// <summary>
    /// Raised by the prompt in CheckSearchNewMine when the mine limit is reached; TDSelectWindow
    /// closes on the same message.
    /// </summary>
    void OnTDMineGoDefend(object[] objs)
    {
        Close();
    }

    /// <summary>
    /// 获得开放列表信息
    /// </summary>
    /// <param name="_msg"></param>
    void S1229_GuildTD_MineInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
    }

    /// <summary>
    /// 扫荡矿坑恭喜
    /// </summary>
    /// <param name="_msg"></param>
    void S1228_GuildTD_SweepMine(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuildTD_SweepMine.data _data = _msg.GetPacketData<c2g.S_GuildTD_SweepMine.data>();

        // Redraws before checking the result, so counts and sweep buttons update even when the
        // sweep failed.
        RefreshWindow();

        if (_data.result == core.ProtoEnum.GeneralErrorResult.OK)
        {
            // The reward list is built now and captured by the finish callback below, so rewards
            // appear only after the effect ends.
            var itemList = RefReward.GetRewardList(_data.prizeList);
            // Shading goes on here and off again in the finish callback; the two calls must stay
            // paired.
            UIEffectControl.Instance.ShadeNGUI(true);
            UIEffect effect = UINormalEffect.BeginEffect(this, this.resultEffectName, this.sweepRusultEffectGo,0.0f, 1.5f);
            effect.ForceBringToFront(10);
            EventDelegate.Set(effect.OnFinished, () =>
            {
                UIEffectControl.Instance.ShadeNGUI(false);
                WinMsg.SendMsg(WinMsgType.COMMON_TOP_SHOW_REWARD, itemList);
            });
        }
    }

    /// <summary>
    /// Drives one mine slot: shows the mine's output, time, gold cost, power and art, and sends
    /// sweep or fight requests for it.
    /// </summary>
    public class MineDetailGroup : UIGroup
    {
        public UIGrid uiGrid;
        public UIButtonEx btnSweep;          //扫荡
        public UIButtonEx btnFight;          //开始战斗
        public UILabelEx lblCostTime;        //消耗时间
        public UILabelEx lblIncome;          //结束掉落资源数量
        public UISprite sptType;             //结算资源类型

        public UILabelEx lblCostGold;        //扫荡的消耗金币
        public UILabelEx lblPower;           //扫荡的消耗Dps

        public UITexture texMineType;        //矿坑类型
        public UISprite sptElit;             //精英矿坑
        /// <summary>
        /// Set by SetGroupValue; both button handlers return early while it is still null.
        /// </summary>
        private RefTDMine refMine = null;

        public override void InitGroup(UnityEngine.GameObject _parent)
        {
            base.InitGroup(_parent);

            this.uiGrid = _parent.GetChildControl<UIGrid>("BtnGrid");
            this.btnSweep = _parent.GetChildControl<UIButtonEx>("BtnGrid/Btn_Sweep");
            this.btnFight = _parent.GetChildControl<UIButtonEx>("BtnGrid/Btn_Start");
            this.lblIncome = _parent.GetChildControl<UILabelEx>("Lbl_Num");
            this.sptType = _parent.GetChildControl<UISprite>("Lbl_Num/Spt_NewName");
            this.lblCostTime = _parent.GetChildControl<UILabelEx>("Lbl_Time");

            this.lblCostGold = _parent.GetChildControl<UILabelEx>("Lbl_Consume");
            this.lblPower = _parent.GetChildControl<UILabelEx>("Lbl_Dps");

            this.sptElit = _parent.GetChildControl<UISprite>("Bg/Spt_NewName");
            this.texMineType = _parent.GetChildControl<UITexture>("Bg");
            // Starts empty so a slot shows no art until SetGroupValue loads a material.
            this.texMineType.mainTexture = null;
        }

        //跟据矿坑参数设置矿坑信息
        public void SetGroupValue(RefTDMine _mine, bool _canSweep, int _idx)
        {
            if (_mine == null)
                return;

            this.refMine = _mine;

            // The sweep button follows the manager's per-mine check, then is hidden regardless
            // when ruUIChange is set.
            this.btnSweep.gameObject.SetActive(PluginSingleton<GuildTDMgr>.Instance.CheckTDMineCanSweep(_mine.ID));
            if (PluginSingleton<VersionMgr>.Instance.ruUIChange)
            {
                this.btnSweep.gameObject.SetActive( false );
            }
            // Asks the grid to lay out again, since the sweep button may have just appeared or
            // disappeared.
            this.uiGrid.repositionNow = true;
            // Integer division truncates: a Time of 5400 gives 1 and 7200 gives 2.
            int time = _mine.Time / 3600;
            this.lblIncome.text = _mine.OutputNumber.ToString();
            this.lblCostTime.text = GameMessage.GetLang("TDMineNeedTime", time);
            this.lblCostGold.text = PluginSingleton<GuildTDMgr>.Instance.CalculateSearchCostPrice().ToString();
            this.lblPower.text = GameMessage.GetLang("TDMineNeedDPS", _mine.Power);
          
           

            // The elite marker follows the window-wide static flag, not a field of the mine.
            this.sptElit.gameObject.SetActive(TDSelectDiffcultWindow.isElit);
            string _key = string.Empty;
            switch (this.refMine.Type)
            {
                case MineType.MAGIC_STONE:              //魔法石
                    RefIcon.SetSprite(this.sptType , RefUniformItem.GetItemIconID(PrizeType.Item, 100));
                    _key = "Stone";
                    break;
                case MineType.MAGIC_POWDER:             //魔粉
                    RefIcon.SetSprite(this.sptType, RefUniformItem.GetItemIconID(PrizeType.MAGICITEM , 0));
                    _key = "Dust";
                    break;
                case MineType.GOLD:                     //金矿
                    RefIcon.SetSprite(this.sptType, RefUniformItem.GetItemIconID(PrizeType.Gold, 0));
                    _key = "Gold";
                    break;
            }

            // The slot index is one-based in the key: a gold mine in slot 0 gives "TD_Gold_01"; a
            // type outside the three cases leaves the name part empty.
            _key = string.Format("TD_{0}_0{1}",_key, _idx+1);
            if (_key != string.Empty)
            {
                // The key maps to an asset name through RefGeneral; when the material fails to
                // load, the texture from the last successful load stays.
                _key = RefGeneral.GetStringValue(_key , string.Empty) + ".mat";
                UnityEngine.Material _tmpMaterial = PluginSingleton<LocalAssetMgr>.Instance.Load_UIAsset<UnityEngine.Material>(_key);
                if (null != _tmpMaterial)
                {
                    this.texMineType.mainTexture = _tmpMaterial.mainTexture;
                }
            }

            // EventDelegate.Set replaces the handler list, so calling SetGroupValue on each
            // refresh does not stack handlers.
            EventDelegate.Set(this.btnSweep.onClick, OnBtnSweepClick);
            EventDelegate.Set(this.btnFight.onClick, OnBtnFightClick);
        }

        //扫荡
        void OnBtnSweepClick()
        {
            if (this.refMine == null)
                return;
            if (CheckSearchNewMine() == false)
                return;

            // The server's answer comes back in S1228_GuildTD_SweepMine of the enclosing window.
            PluginSingleton<GuildTDMgr>.Instance.Send_C1228_GuildTD_SweepMine(this.refMine.ID);
        }

        //开始战斗
        void OnBtnFightClick()
        {
            if (this.refMine == null)
                return;

            if (CheckSearchNewMine() == false)
                return;

            // Opens the team window with this mine and the manager's teamDatas_Temp.
            BaseWindowWrapper<TDTeamWindow>.instance.OpenWindow(this.refMine , PluginSingleton<GuildTDMgr>.Instance.teamDatas_Temp);
        }

        /// <summary>
        /// 检测是否能够探索下一矿洞
        /// </summary>
        /// <returns></returns>
        private bool CheckSearchNewMine()
        {
            RefVIP vip = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel;
            // The held-mine count must stay below both the VIP limit and 5; e.g. with a limit of
            // 8, a count of 5 still blocks.
            if (PluginSingleton<GuildTDMgr>.Instance.tdMineInfos.Count >= vip.OpenMine_LimitNum || PluginSingleton<GuildTDMgr>.Instance.tdMineInfos.Count >= 5)
            {
                // The first callback does nothing; the second sends TD_TEAM_GO_DEFEND, which
                // closes both selection windows through their handlers.
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("MineReachMaxTip"), GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"),
                                                                                UnityEngine.UnityEngineExtends.DoNothing, () =>
                                                                                {
                                                                                    WinMsg.SendMsg(WinMsgType.TD_TEAM_GO_DEFEND);
                                                                                }, false);
                return false;
            }

            // The same price shown in lblCostGold; CheckCurrency decides whether the player has
            // enough gold.
            int cost = PluginSingleton<GuildTDMgr>.Instance.CalculateSearchCostPrice();
            if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Gold, cost, true))
            {
                return false;
            }

            return true;
        }
    }
}
