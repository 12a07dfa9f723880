/*
 * Drives the arena battle HUD: two rows of four fighter slots, up to three reserve portraits per
 * side, names, power, server and rank, a countdown, a speed toggle and record buttons.
 * OnInitUIControlLogic binds the prefab children once, and InitCombatWindow must run after it
 * because it writes into those fields and registers the battle message handlers. OnCreatPlayerView
 * maps each fighter sid to a slot in teamList, and the HP, energy, death and skill-effect handlers
 * find slots through that map. OnClose unregisters the handlers, blanks every slot and clears the
 * map. The speed toggle is persisted under a LocalSave key and gated by VIP level.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaCombatWindow : BaseWindowWrapper<ArenaCombatWindow>
{
    /// <summary>
    /// One fighter slot, extended with level, element, quality, card type and a row of star
    /// objects.
    /// </summary>
    public class ArenaCombatViewGroup : CombatViewGroup
    {
        public UILabelEx cardLevel;
        public UISprite elementType;
        public UISprite sptQualityLeft;
        public UISprite cardType;
        public UISprite spriteStar;
        public UISprite spt_Bg;
        public UISprite spt_LvBg;
        /// <summary>
        /// The array length comes from MaxCardStarLevel, and InitGroup expects children named
        /// Spt_Star/Spt_Star1 up to that count.
        /// </summary>
        public GameObject[] spt_Stars = new GameObject[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            starLevel = _parent.GetChildControl<UILabelEx>("Lbl_StarLevel");
            cardLevel = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
            quality = _parent.GetChildControl<UISprite>("Spt_Quality");
            elementType = _parent.GetChildControl<UISprite>("Spt_Element");
            sptQualityLeft = _parent.GetChildControl<UISprite>("Spt_BgLeft");
            cardType = _parent.GetChildControl<UISprite>("Spt_CardType");
            spriteStar = _parent.GetChildControl<UISprite>("Spt_Star");
            spt_Bg = _parent.GetChildControl<UISprite>("Spt_Bg");
            spt_LvBg = _parent.GetChildControl<UISprite>("Spt_LvBg");
            // Fills each star entry i from the child Spt_Star{i+1}, so with a length of 5 it looks
            // up Spt_Star1 through Spt_Star5.
            for(int i = 0; i < spt_Stars.Length ; i++){
                spt_Stars[i] = _parent.GetChildControl<Transform>("Spt_Star/Spt_Star" + (i + 1)).gameObject;
            }
        }

        public override void SetCardGroupValue(CardInfo _card)
        {
            // A sid of 0 marks the slot as empty.
            sid = (_card != null) ? _card.sId : 0;

            if (spriteStar != null)
                spriteStar.gameObject.SetActive(_card != null);
                
            if (_card != null)
            {
                lifebar.gameObject.SetActive(true);
                energyBar.gameObject.SetActive(true);
                spt_Bg.gameObject.SetActive(true);
                spt_LvBg.gameObject.SetActive(true);
                starLevel.text = _card.starLevel.ToString();
                cardLevel.text = _card.level.ToString();
                portrait.color = Color.white;
                RefIcon.SetSprite(portrait, RefModel.GetModel(_card.cardData.ModelID).GetIconID());
                // Awakened cards get the awaken icon, and other cards get the icon for their
                // quality.
                RefIcon.SetSprite(quality, _card.cardData.IsAwaken ? "FightAwakeIcon" : PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality));
                // From quality 17 upward the quality icon replaces the awaken icon set just above,
                // even for awakened cards.
                if (_card.quality >= 17)
                {
                    RefIcon.SetSprite(quality, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality));
                }
                RefIcon.SetSprite(elementType, PluginSingleton<GeneralDefine>.Instance.GetElementIcon(_card.cardData.ElementID));
                // Bars start full. Later HP and energy messages move them.
                lifebar.value = 1;
                energyBar.value = 1;
                SetStar(_card.starLevel ,_card);
            }
            else
            {
                // Passing null blanks the slot: bars and backgrounds are hidden, sprites and
                // labels cleared, and all stars switched off.
                sid = 0;
                lifebar.gameObject.SetActive(false);
                energyBar.gameObject.SetActive(false);
                spt_Bg.gameObject.SetActive(false);
                spt_LvBg.gameObject.SetActive(false);
                RefIcon.SetSprite(portrait, string.Empty);
                RefIcon.SetSprite(elementType, string.Empty);
                RefIcon.SetSprite(quality, string.Empty);
                starLevel.text = string.Empty;
                cardLevel.text = string.Empty;
                SetStar(0, null);
            }
        }

        /// <summary>
        /// Shows the first cnt stars. With cnt 3, entries 0, 1 and 2 are active and the rest are
        /// inactive. When a card is given, every star uses StarMax with its children shown if the
        /// card's starLevel equals cardData.StarLevel[1]; otherwise every star uses StarNormal with
        /// its children hidden.
        /// </summary>
        private void SetStar(int cnt, CardInfo _card)
        {
            for (int i = 0; i < spt_Stars.Length; i++)
            {
                // Collected including inactive objects. The result also holds the star's own
                // transform, so the loops below switch the star itself along with its children.
                var transforms = spt_Stars[i].GetComponentsInChildren<Transform>(true);
                spt_Stars[i].gameObject.SetActive(cnt > i);
                if(spt_Stars[i] != null)
                {
                    if(_card != null)
                    {
                        if(_card.starLevel == _card.cardData.StarLevel[1])
                        {
                            RefIcon.SetSprite(spt_Stars[i].gameObject.GetComponent<UISprite>(), "StarMax");
                            foreach(var item in transforms)
                            {
                                item.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            RefIcon.SetSprite(spt_Stars[i].gameObject.GetComponent<UISprite>(), "StarNormal");
                            foreach (var item in transforms)
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Applied again because the foreach above may have deactivated the star itself
                    // through its own transform.
                    spt_Stars[i].gameObject.SetActive(cnt > i);
                }
            }
        }
    }

    private UILabelEx attackName;
    private UILabelEx defenseName;
    private UILabelEx attackPower;
    private UILabelEx defensePower;
    private GameObject attackServerInfo;
    private GameObject defenseServerInfo;
    private UILabel lblAttackServer;
    private UILabel lblAttackRank;
    private UILabel lblDefenseServer;
    private UILabel lblDefenseRank;
    /// <summary>
    /// Both lists are given length 4 by filling them with nulls, so the indexer works at once.
    /// OnInitUIControlLogic then puts a bound group into each entry.
    /// </summary>
    private List<ArenaCombatViewGroup> attackView = new List<ArenaCombatViewGroup>(new ArenaCombatViewGroup[4]);
    private List<ArenaCombatViewGroup> defenseView = new List<ArenaCombatViewGroup>(new ArenaCombatViewGroup[4]);
    /// <summary>
    /// Three reserve portrait slots per side, paired by index with the GameObjects in the list that
    /// follows.
    /// </summary>
    private List<UISprite> attackReserveView = new List<UISprite>(new UISprite[3]);
    private List<GameObject> attackReserveGoList = new List<GameObject>();
    private List<UISprite> defenseReserveView = new List<UISprite>(new UISprite[3]);
    private List<GameObject> defenseReserveGoList = new List<GameObject>();
    /// <summary>
    /// Maps a fighter sid to its slot. OnCreatPlayerView adds entries and OnDieRefresh removes
    /// them. HP, energy and skill-effect messages for sids not in the map are ignored.
    /// </summary>
    private Dictionary<int, ArenaCombatViewGroup> teamList = new Dictionary<int, ArenaCombatViewGroup>();
    private UIToggle tgeQuick;
    private UIEventTrigger BGEvent;
    private TweenAlpha shade;
    private UIButton btnWeRecStart;
    private UIButton btnWeRecEnd;
    private GameObject pvpBuffGO;
    private UISprite sptpvpBuff;
    private UIEventTrigger btnPvPBuff;
    private UILabelEx lblTime;
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        
        attackName = uiPrefab.GetChildControl<UILabelEx>("Lbl_VS/Lbl_ChallengerName");
        defenseName = uiPrefab.GetChildControl<UILabelEx>("Lbl_VS/Lbl_LeiZhuName");
        attackPower = uiPrefab.GetChildControl<UILabelEx>("Lbl_VS/Lbl_ChallengerPower");
        defensePower = uiPrefab.GetChildControl<UILabelEx>("Lbl_VS/Lbl_LeiZhuPower");
        attackServerInfo = uiPrefab.GetChildControl<Transform>("Challenger/Container_Honor").gameObject;
        lblAttackServer = uiPrefab.GetChildControl<UILabel>("Challenger/Container_Honor/Lbl_Server");
        lblAttackRank = uiPrefab.GetChildControl<UILabel>("Challenger/Container_Honor/Lbl_Rank");
        defenseServerInfo = uiPrefab.GetChildControl<Transform>("LeiZhu/Container_Honor").gameObject;
        lblDefenseServer = uiPrefab.GetChildControl<UILabel>("LeiZhu/Container_Honor/Lbl_Server");
        lblDefenseRank = uiPrefab.GetChildControl<UILabel>("LeiZhu/Container_Honor/Lbl_Rank");

        pvpBuffGO = uiPrefab.GetChildControl<Transform>("PvPBuff").gameObject;
        btnPvPBuff = pvpBuffGO.AddMissingComponent<UIEventTrigger>();
        sptpvpBuff = pvpBuffGO.GetChildControl<UISprite>("Spt_Item");
        // The buff icon is shown only when ArenaExtraSkillId is nonzero.
        pvpBuffGO.gameObject.SetActive(PluginSingleton<GeneralDefine>.Instance.ArenaExtraSkillId != 0);
        RefIcon.SetSkillSprite(sptpvpBuff, PluginSingleton<GeneralDefine>.Instance.ArenaExtraSkillId);
        for (int i = 0; i != attackView.Count; ++i)
        {
            attackView[i] = new ArenaCombatViewGroup();
            string _parent = string.Format("Challenger/TeamMember_{0}", i + 1);
            attackView[i].InitGroup(uiPrefab.GetChildControl<Transform>(_parent).gameObject);
            // Each slot starts empty until NtfInitOneFightCard assigns a card to it.
            attackView[i].SetCardGroupValue(null);
        }

        attackReserveGoList.Clear();
        for (int i = 0; i != attackReserveView.Count; ++i)
        {
            // Reserve slots follow the four fighter slots: i = 0 gives TeamMember_5 and i = 2
            // gives TeamMember_7.
            var num = 4 + i + 1;
            string path = $"Challenger/TeamMember_{num}/Spt_Portrait";
            attackReserveView[i] = uiPrefab.GetChildControl<UISprite>(path);
            attackReserveGoList.Add(uiPrefab.GetChildControl<Transform>("Challenger/TeamMember_"+ num).gameObject);
        }

        for (int i = 0; i != defenseView.Count; ++i)
        {
            defenseView[i] = new ArenaCombatViewGroup();
            string _parent = string.Format("LeiZhu/TeamMember_{0}", i + 1);
            defenseView[i].InitGroup(uiPrefab.GetChildControl<Transform>(_parent).gameObject);
            defenseView[i].SetCardGroupValue(null);
        }

        defenseReserveGoList.Clear();
        // The loop bound is the attack reserve count. Both reserve lists are created with 3
        // entries.
        for (int i = 0; i != attackReserveView.Count; ++i)
        {
            var num = 4 + i + 1;
            string path = $"LeiZhu/TeamMember_{num}/Spt_Portrait";
            defenseReserveView[i] = uiPrefab.GetChildControl<UISprite>(path);
            defenseReserveGoList.Add(uiPrefab.GetChildControl<Transform>("LeiZhu/TeamMember_" + num).gameObject);
        }

        tgeQuick = uiPrefab.GetChildControl<UIToggle>("Tge_Quick");
        shade = uiPrefab.GetChildControl<TweenAlpha>("Spt_Shade");

        lblTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_VS/Lbl_Time");

        btnWeRecStart = uiPrefab.GetChildControl<UIButton>("Btn_Record");
        btnWeRecEnd = uiPrefab.GetChildControl<UIButton>("Btn_RecordEnd");

        EventDelegate.Set(btnWeRecStart.onClick, OnWeRecStartClick);
        EventDelegate.Set(btnWeRecEnd.onClick, OnWeRecEndClick);

        // Pressing the buff icon shows its skill tooltip. Drag start and release hide it again.
        EventDelegate.Set(btnPvPBuff.onPress, OnPvPBuffPressed);
        EventDelegate.Set(btnPvPBuff.onDragStart, Singleton<ItemToolTips>.Instance.HideToolTips);
        EventDelegate.Set(btnPvPBuff.onRelease, Singleton<ItemToolTips>.Instance.HideToolTips);
    }
    
    /// <summary>
    /// Registers every battle message handler, which OnClose unregisters one for one, and fills the
    /// header from ArenaCombatMgr and DungeonMgr.
    /// </summary>
    public void InitCombatWindow()
    {
        Send.RegisterMsg(SendType.ResFightEnd, OnEndFight);
        Send.RegisterMsg(SendType.NtfInitOneFightCard, OnCreatPlayerView);
        Send.RegisterMsg(SendType.NtfFightKeepCards, OnRefreshReserveView);
        Send.RegisterMsg(SendType.NtfSetFightHp, OnHPChangeView);
        Send.RegisterMsg(SendType.NtfSetFightEnergy, OnEnergyChangeView);
        Send.RegisterMsg(SendType.NtfKillCard, OnDieRefresh);
        Send.RegisterMsg(SendType.OnChangeBattleTime, OnChangeArenaTime);
        Send.RegisterMsg(SendType.NtfShowExtraSkillEffect, OnShowExtraSkillEffect);
        WinMsg.RegisterMsg(WinMsgType.OnUpdateRecordState, OnUpdateRecordState);

        attackName.text = Singleton<ArenaCombatMgr>.Instance.attackInfo.name;
        defenseName.text = Singleton<ArenaCombatMgr>.Instance.defenderInfo.name;
        attackPower.text = Singleton<ArenaCombatMgr>.Instance.attackTeam.GetTeamPower().ToString();
        defensePower.text = Singleton<ArenaCombatMgr>.Instance.defenderTeam.GetTeamPower().ToString();
        // Both callbacks are one-shot and fire once as the loading window starts to close.
        // ResetShade is added before DoOpen.
        EventDelegate.Add(LoadingWindow.instance.OnPreCloseCallBack, ResetShade, true);
        EventDelegate.Add(LoadingWindow.instance.OnPreCloseCallBack, DoOpen, true);
        RefreshLimitTime(Singleton<DungeonMgr>.Instance.CurDungeon.limitTime);
        // Server and rank info appear only in inter-server dungeons.
        attackServerInfo.gameObject.SetActive(Singleton<DungeonMgr>.Instance.IsInterServer());
        defenseServerInfo.gameObject.SetActive(Singleton<DungeonMgr>.Instance.IsInterServer());
        lblAttackServer.text = Singleton<LoginMgr>.Instance.GetIdAndServerName(Singleton<ArenaCombatMgr>.Instance.attackInfo.serverId);
        lblAttackRank.text = RefLanguage.GetLang("$Win_Activity_FristLevel_Rank2") + Singleton<ArenaCombatMgr>.Instance.attackInfo.score.ToString();
        lblDefenseServer.text = Singleton<LoginMgr>.Instance.GetIdAndServerName(Singleton<ArenaCombatMgr>.Instance.defenderInfo.serverId);
        int _rank = Singleton<HonorArenaMgr>.Instance.GetChallengeRank(Singleton<ArenaCombatMgr>.Instance.defenderInfo.serverId, Singleton<ArenaCombatMgr>.Instance.defenderInfo.cid);
        // A rank of 0 leaves only the localized prefix in the label.
        lblDefenseRank.text = RefLanguage.GetLang("$Win_Activity_FristLevel_Rank2") + (_rank == 0 ? string.Empty : _rank.ToString());

        // Starts with the record-start button, subject to the platform checks in
        // RefreshButtonState.
        RefreshButtonState(true);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // A saved acceleration flag is honoured only if the current VIP level still grants it.
        // Otherwise the flag is cleared and the speed is not changed here.
        if (LocalSave.GetBool("ArenaBattleAcceleration"))
        {
            int vipLevel = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel.VIPLevel;
            if (RefVIP.GetRefVIPInfo(vipLevel).AddBattleAcceleration)
            {
                PauseControl.ChangeGameSpeed(PluginSingleton<GeneralDefine>.Instance.CombatSpeed);
            }
            else
            {
                LocalSave.SetBool("ArenaBattleAcceleration", false);
            }
        }
        else
        {
            PauseControl.ChangeGameSpeed(1);
        }
        
        // This handler is added on each open and removed in OnPreClose. The toggle is then set
        // from the saved flag, which may have been cleared just above.
        EventDelegate.Add(tgeQuick.onChange, OnChangeQuickHandle);
        tgeQuick.value = LocalSave.GetBool("ArenaBattleAcceleration");
        tgeQuick.gameObject.SetActive(PluginSingleton<VersionMgr>.Instance.addBattleAcceleration);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        // Normal speed is restored before the window goes away.
        PauseControl.ChangeGameSpeed(1);
        EventDelegate.Remove(tgeQuick.onChange, OnChangeQuickHandle);
    }

    protected override void OnClose()
    {
        base.OnClose();
        Send.UnregisterMsg(SendType.ResFightEnd, OnEndFight);
        Send.UnregisterMsg(SendType.NtfInitOneFightCard, OnCreatPlayerView);
        Send.UnregisterMsg(SendType.NtfFightKeepCards, OnRefreshReserveView);
        Send.UnregisterMsg(SendType.NtfSetFightHp, OnHPChangeView);
        Send.UnregisterMsg(SendType.NtfSetFightEnergy, OnEnergyChangeView);
        Send.UnregisterMsg(SendType.NtfKillCard, OnDieRefresh);
        Send.UnregisterMsg(SendType.OnChangeBattleTime, OnChangeArenaTime);
        Send.UnregisterMsg(SendType.NtfShowExtraSkillEffect, OnShowExtraSkillEffect);
        WinMsg.UnregisterMsg(WinMsgType.OnUpdateRecordState, OnUpdateRecordState);
        // Blanks all eight slots so that a reopened window starts empty.
        for (int i = 0; i != attackView.Count; ++i)
        {
            attackView[i].SetCardGroupValue(null);
        }

        for (int i = 0; i != defenseView.Count; ++i)
        {
            defenseView[i].SetCardGroupValue(null);
        }

        // Clearing the map means stale sids from this fight cannot reach reused slots.
        teamList.Clear();
        Singleton<ItemToolTips>.Instance.HideToolTips();
    }

    public override void OnReturn()
    {
        
    }

    void OnChangeArenaTime(object[] _objs)
    {
        // The message carries the remaining time in seconds.
        int time = (int)_objs[0];
        RefreshLimitTime(time);
    }

    /// <summary>
    /// Plays the same effect on the attacker's slot and the defender's slot. A side whose sid is
    /// not in teamList, such as a dead fighter, gets no effect.
    /// </summary>
    void OnShowExtraSkillEffect(object[] _objs)
    {
        int attackerSid = (int)_objs[0];
        int defenderSid = (int)_objs[1];
        if (teamList.ContainsKey(attackerSid))
        {
            UINormalEffect.BeginEffect(this, "UI_HTJN_01", teamList[attackerSid].parent, 0f, 1f, true);
        }
        if (teamList.ContainsKey(defenderSid))
        {
            UINormalEffect.BeginEffect(this, "UI_HTJN_01", teamList[defenderSid].parent, 0f, 1f, true);
        }
    }

    void RefreshLimitTime(int limitTime)
    {
        // At 10 seconds or less the time is red. At 11 or more it is white.
        lblTime.color = limitTime <= 10 ? Color.red : Color.white;
        lblTime.text = TimeUtil.SecondsToTime_Twe(limitTime);
    }

    /// <summary>
    /// Fades the shade from opaque to clear over one second. When the fade finishes it opens
    /// OpenFightWindow and hides the shade, and when that window closes ReqClentFightPlot is sent.
    /// All three delegates are one-shot.
    /// </summary>
    void ResetShade()
    {
        if (shade != null)
        {
            shade.duration = 1f;
            shade.delay = 0f;
            shade.from = 1f;
            shade.to = 0f;
            shade.gameObject.SetActive(true);
            shade.ResetToBeginning();
            shade.PlayForward();
            EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
            EventDelegate.Add(shade.onFinished, () => { shade.gameObject.SetActive(false); }, true);
            EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, () => { Send.SendMsg(SendType.ReqClentFightPlot); }, true);
        }
    }

    /// <summary>
    /// Runs only if the sid still resolves to a Player. It hands that player to FocusActor as its
    /// target and requests role detail attributes.
    /// </summary>
    void OnClickFocus(int _sid)
    {
        Player _player = Singleton<ObjectViewMgr>.Instance.GetObject<Player>(_sid);
        if (_player != null)
        {
            Singleton<FocusActor>.Instance.SetTarget(_player);
            Req.SendMsg(ReqType.ReqRoleDetailAttr);
        }
    }

    /// <summary>
    /// Below the VIP limit the toggle is always forced back off. If the user is turning it on and
    /// the saved flag is false, a LowVipLevel message is shown; otherwise the saved flag is
    /// cleared. For example, with VIP 2 and a limit of 4, ticking the box shows the message and
    /// unticks it.
    /// </summary>
    void OnChangeQuickHandle()
    {
        int vipLimit = RefVIP.GetAddBattleAcceleration();
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel.VIPLevel < vipLimit)
        {
            if (tgeQuick.value && !LocalSave.GetBool("ArenaBattleAcceleration"))
            {
                GameMessage.ShowMessage("LowVipLevel", vipLimit);
            }
            else
            {
                LocalSave.SetBool("ArenaBattleAcceleration", false);
            }
            tgeQuick.value = false;
            return;
        }
        // At or above the limit, the toggle value is saved and the speed switches between
        // CombatSpeed and 1.
        if (tgeQuick.value)
        {
            LocalSave.SetBool("ArenaBattleAcceleration", true);
            PauseControl.ChangeGameSpeed(PluginSingleton<GeneralDefine>.Instance.CombatSpeed);
        }
        else
        {
            LocalSave.SetBool("ArenaBattleAcceleration", false);
            PauseControl.ChangeGameSpeed(1);
        }
    }

    /// <summary>
    /// The payload holds the sid, a slot index from 0 to 3, the card and the side, passed as an
    /// int. The side picks the attack or defense list, and the index picks the slot within it.
    /// </summary>
    void OnCreatPlayerView(object[] _objs)//int _sid, int _index, CardInfo _card, FightGroupType _groupType
    {
        int sid = (int)_objs[0];
        int index = (int)_objs[1];
        CardInfo card = (CardInfo)_objs[2];
        FightGroupType groupType = (FightGroupType)(int)_objs[3];

        if (groupType == FightGroupType.Attack)
        {
            teamList[sid] = attackView[index];
        }
        else if (groupType == FightGroupType.Defend)
        {
            teamList[sid] = defenseView[index];
        }
        teamList[sid].SetCardGroupValue(card);
        // The lambda captures this call's sid. Set replaces any earlier click handler, so a reused
        // slot focuses only its latest fighter.
        EventDelegate.Set(teamList[sid].groupButton.onClick, ()=> { OnClickFocus(sid); });
    }

    /// <summary>
    /// The payload holds an attack list and a defense list of reserve cards. Slots below each count
    /// show the card's model icon. The remaining slots are cleared and hidden. An attack list of
    /// count 1 fills slot 0 and hides slots 1 and 2.
    /// </summary>
    void OnRefreshReserveView(object[] _objs)//List<CardInfo>
    {
        List<CardInfo> attackList = (List<CardInfo>)_objs[0];
        List<CardInfo> defenseList = (List<CardInfo>)_objs[1];
        for (int i = 0; i != attackList.Count; ++i)
        {
            RefModel rm = RefModel.GetModel(attackList[i].cardData.ModelID);
            RefIcon.SetSprite(attackReserveView[i], rm.GetIconID());
            attackReserveGoList[i].SetActive(true);
        }

        for (int i = attackList.Count; i != attackReserveView.Count; ++i)
        {
            RefIcon.SetSprite(attackReserveView[i], string.Empty);
            attackReserveGoList[i].SetActive(false);
        }

        for (int i = 0; i != defenseList.Count; ++i)
        {
            RefModel rm = RefModel.GetModel(defenseList[i].cardData.ModelID);
            RefIcon.SetSprite(defenseReserveView[i], rm.GetIconID());
            defenseReserveGoList[i].SetActive(true);
        }

        for (int i = defenseList.Count; i != defenseReserveView.Count; ++i)
        {
            RefIcon.SetSprite(defenseReserveView[i], string.Empty);
            defenseReserveGoList[i].SetActive(false);
        }
    }

    /// <summary>
    /// The payload holds the sid, current HP and total HP, which are passed to the slot's life bar.
    /// </summary>
    void OnHPChangeView(object[] _objs)//int _sid, int _curHP,int _totalHp
    {
        int sid = (int)_objs[0];
        int curHP = (int)_objs[1];
        int totalHP = (int)_objs[2];
        if (teamList.ContainsKey(sid))
            teamList[sid].LifeProgress(curHP, totalHP);
    }

    /// <summary>
    /// The payload holds the sid, an energy percentage and a speed factor, which are passed to the
    /// slot's energy bar.
    /// </summary>
    void OnEnergyChangeView(object[] _objs)//int _sid, float _percentage, float _speedFactor
    {
        int sid = (int)_objs[0];
        float percentage = (float)_objs[1];
        float speedFactor = (float)_objs[2];
        if (teamList.ContainsKey(sid))
            teamList[sid].EnergyProgress(percentage, speedFactor);
    }

    void OnDieRefresh(object[] _objs)//int _sid
    {
        int sid = (int)_objs[0];
        if (teamList.ContainsKey(sid))
        {
            // A dead fighter's portrait is blackened, and its sid is removed so later HP, energy
            // and effect messages for it are ignored.
            teamList[sid].portrait.color = Color.black;
            teamList.Remove(sid);
        }
    }

    /// <summary>
    /// The window closes as soon as the fight-end response arrives.
    /// </summary>
    void OnEndFight(object[] _objs)
    {
        DoClose();
    }
    /// <summary>
    /// The start and end record buttons call the same SDK entry point, each with its own code.
    /// </summary>
    void OnWeRecStartClick()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(1);
    }
    void OnWeRecEndClick()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(2);
    }

    /// <summary>
    /// Does nothing if the configured skill id has no skill info. Otherwise it shows the skill
    /// icon, name and level-1 description above the buff icon.
    /// </summary>
    void OnPvPBuffPressed()
    {
        RefSkillInfo info = RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.ArenaExtraSkillId);
        if (info == null)
            return;
        Singleton<ItemToolTips>.Instance.ShowItemTips(pvpBuffGO, UIWidget.Pivot.Top, info.IconId, info.GetSkillName(), string.Empty, info.GetSkillIntroduce(1));
    }

    /// <summary>
    /// If recording is closed or not supported, both record buttons are hidden. Otherwise exactly
    /// one of them is shown: start when showStart is true, end when it is false.
    /// </summary>
    void RefreshButtonState(bool showStart)
    {
        if (PluginSingleton<VersionMgr>.Instance.GetCloseWeRec() || !PluginSingleton<VersionMgr>.Instance.supportWeRec) {
            btnWeRecStart.gameObject.SetActive(false);
            btnWeRecEnd.gameObject.SetActive(false);
            return;
        }
        btnWeRecStart.gameObject.SetActive(showStart);
        btnWeRecEnd.gameObject.SetActive(!showStart);
    }

    private void OnUpdateRecordState(params object[] _objs)
    {
        // While recording is active, the end button is shown.
        RefreshButtonState(!PluginSingleton<VersionMgr>.Instance.isRecording);
    }
}
