/*
 * Builds a balance-arena defence team from a scrolling card list. The team has four battle slots
 * (indices 0-3), three reserve slots (4-6) and one forbid slot (7). OpenTeamWindow must set
 * teamData first, because OnPreOpen rebuilds every slot from teamData.balanceTeamList and OnOpen
 * then refreshes the list and picks the first type filter. Each slot setter writes the card
 * through teamData.OnSetRecordTeamData and then redraws fate lights. It then calls
 * CheckTeamMembers, which greys out list entries that cannot be picked and enables the save
 * button. Save and close both call SaveTeamMembers with OnReturn, passing false and true
 * respectively.
 */
using UnityEngine;
using c2g;

public class BalanceArenaBanWindow : BaseWindowWrapper<BalanceArenaBanWindow>
{
    private UILabelEx captainSkill;
    /// <summary>
    /// Type filter toggles: index 0 sets CombatType.NONE, 1 PhyAttack, 2 MagAttack and 3 Assist on
    /// cardListView.
    /// </summary>
    private UIToggle[] toggleViewList = new UIToggle[4];

    /// <summary>
    /// Slot views indexed like teamData's team lists: 0-3 are battle slots, 4-6 are reserve slots.
    /// </summary>
    private UIBalanceArenaBanGroup[] battleListView = new UIBalanceArenaBanGroup[7];

    /// <summary>
    /// One fate light group per slot, bound to the Lbl_Light child of the matching Prefab_Hero
    /// node.
    /// </summary>
    private UIFateLightGroup[] battleFateList = new UIFateLightGroup[7];

    /// <summary>
    /// Labels for the team's HP, attack and defence additions, in that order, rewritten by
    /// SetReserveView.
    /// </summary>
    private UILabelEx[] buffListView = new UILabelEx[3];

    /// <summary> 可选卡牌列表视图 </summary>
    private WrapCardListViewer<UIBalanceArenaBanGroup> cardListView = new WrapCardListViewer<UIBalanceArenaBanGroup>();

    private UIButton btnSave;

    private UIButton btnClose;

    private UIButton buttonRule;

    /// <summary>
    /// Recomputed by CheckTeamMembers. It is true only when all seven slots hold a card and the
    /// forbid slot is still empty.
    /// </summary>
    public bool isSelectForbid;

    private CombatType curType;//队长属性类型
    public BalanceTeamData teamData;

    /// <summary>
    /// View for slot 7, the forbid card. It is kept apart from battleListView.
    /// </summary>
    private UIBalanceArenaBanGroup EnemyFobidView;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        btnSave = uiPrefab.GetChildControl<UIButton>("Btn_SaveTeam");
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");


        EventDelegate.Set(btnClose.onClick, CloseHandle);
        // Before saving, the handler refuses while the daily or weekly account period is running.
        // In the weekly case, closing the prompt also returns the main arena window.
        EventDelegate.Set(btnSave.onClick, delegate
        {
            if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_DayBreak"), delegate
                {
                    this.DoClose();
                });
                return;
            }

            if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), delegate
                {
                    this.DoClose();
                    BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn();
                });
                return;
            }

            teamData.SaveTeamMembers(OnReturn, false);



        });
        buttonRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        EventDelegate.Add(buttonRule.onClick, CardTeamRuleWindow.Open);
        for (int i = 0; i < toggleViewList.Length; i++)
        {
            toggleViewList[i] = uiPrefab.GetChildControl<UIToggle>("Type/Tge_" + (i + 1));
        }
        // The captain skill label sits under the first hero node, because slot 0 holds the leader
        // card.
        captainSkill = uiPrefab.GetChildControl<UILabelEx>("Lbl_HeroGrid/Prefab_Hero1" + "/Lbl_TeamSkill");
        // Each handler acts only when its toggle becomes checked, since NGUI's onChange also fires
        // for the toggle that is being unchecked.
        EventDelegate.Add(toggleViewList[0].onChange, delegate
        {
            if (toggleViewList[0].value)
            {
                cardListView.ToggleCombatType = CombatType.NONE;
            }
        });
        EventDelegate.Add(toggleViewList[1].onChange, delegate
        {
            if (toggleViewList[1].value)
            {
                cardListView.ToggleCombatType = CombatType.PhyAttack;
            }
        });
        EventDelegate.Add(toggleViewList[2].onChange, delegate
        {
            if (toggleViewList[2].value)
            {
                cardListView.ToggleCombatType = CombatType.MagAttack;
            }
        });

        EventDelegate.Add(toggleViewList[3].onChange, delegate
        {
            if (toggleViewList[3].value)
            {
                cardListView.ToggleCombatType = CombatType.Assist;
            }
        });
        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_HeroList/Panel"));
        // A click on a list entry is the only way cards enter or leave slots. The wrap enter and
        // exit callbacks are empty.
        cardListView.ItemClickEvent = AddCardToTeam;
        cardListView.ItemWrapEnterEvent = EnterListView;
        cardListView.ItemWrapOutEvent = OutListView;
        // Slot views are bound to Prefab_Hero1 through Prefab_Hero7, so battleListView[i] maps to
        // Prefab_Hero{i+1}.
        for(int i=0;i< 7; ++i)
        { 
            var item = string.Format("Lbl_HeroGrid/Prefab_Hero{0}", i + 1);
            var battle = this.battleListView[i] = new UIBalanceArenaBanGroup();
            battle.InitGroup(uiPrefab.GetChildControl<Transform>(item).gameObject);

            var frame = battleFateList[i] = new UIFateLightGroup();
            item = string.Format("Lbl_HeroGrid/Prefab_Hero{0}/Lbl_Light", i + 1);
            frame.InitGroup(uiPrefab.GetChildControl<Transform>(item).gameObject);

        }

        for (int i = 0; i < 3; ++i)
        {
            string item = string.Format("Lbl_HeroGrid/Lbl_Buff{0}", i + 1);
            buffListView[i] = uiPrefab.GetChildControl<UILabelEx>(item);
        }
        EnemyFobidView = new UIBalanceArenaBanGroup();
        EnemyFobidView.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_Hero").gameObject);
        subUIPanels.Add(cardListView.cardListPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        RefreshTeam();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        cardListView.cardListPanel.Update();
        cardListView.RefreshListView();
        // Checking the first toggle fires its onChange handler, which resets the list filter to
        // CombatType.NONE.
        toggleViewList[0].value = true;
    }

    /// <summary>
    /// Rebuilds the slots from the saved list balanceTeamList. Each setter also copies its card
    /// into the record list, so the record list starts out equal to the saved team.
    /// </summary>
    private void RefreshTeam()
    {
        //防守
        int index;
        CardInfo card;
        for (int i = 0, max = 4; i != max; i++)
        {
            index = i;
            card = teamData.balanceTeamList[i];
            if (card != null)
            {
                SetBattleView(index, card);
            }
            else
            {
                SetBattleView(index, null);
            }
        }
        //后备
        for (int i = 4, max = 4 + 3; i != max; i++)
        {
            index = i;
            card = teamData.balanceTeamList[i];
            if (card != null)
            {
                SetReserveView(index, card);
            }
            else
            {
                SetReserveView(index, null);
            }
        }
        // A forbid card whose sId is 0 counts as no forbid card.
        card = teamData.balanceTeamList[7];
        if (card != null && card.sId != 0)
        {
            SetForbidView(card);
        }
        else
        {
            SetForbidView(null);
        }
    }

    /// <summary>
    /// 防守队伍
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_card"></param>
    private void SetBattleView(int _index, CardInfo _card, UIBalanceArenaBanGroup _group = null)
    {

        // The record is updated before fate lights and list checks run, so both see the new state.
        teamData.OnSetRecordTeamData(_index, _card);
        FreshFateView(_group);

        UIBalanceArenaBanGroup group = battleListView[_index];
        // A card whose BalanceArenaTeamfreeId is 0 is handled like an empty slot.
        if (_card != null && _card.BalanceArenaTeamfreeId != 0)
        {
            // _group is the clicked list entry. It gets the SelectIcon mark unless it is the card
            // recorded as the defend team's forbid card.
            if (_group != null)
            {
                bool isForbid = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard.BalanceArenaTeamfreeId == _group.card.BalanceArenaTeamfreeId;
                if (isForbid)
                    _group.SetCheckSprite("");
                else
                    _group.SetCheckSprite("SelectIcon");
            }
            group.SetCardGroupValue(_card);
            group.portraitSprite.color = Color.white;
            group.SetTeamType(teamData.type);
            // Clicking a filled slot empties it by calling this method again with a null card.
            group.SetOnClickCall(delegate
            {
                SetBattleView(_index, null);

            }, false);

        }
        else if (group != null)
        {

            // group.card is read before SetCardGroupValue(null), so the list entry of the
            // departing card loses its check mark.
            cardListView.SetCheckSpriteByID(group.card, "");
            group.SetCardGroupValue(null);
        }
        battleListView[_index] = group;
        CheckTeamMembers();

        // Only battle slot changes refresh the captain skill text. Reserve and forbid changes
        // leave it unchanged.
        RefreshTeamLeaderDesc();
    }

    /// <summary>
    /// 设置后备队伍
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_card"></param>
    private void SetReserveView(int _index, CardInfo _card, UIBalanceArenaBanGroup _group = null)
    {
        teamData.OnSetRecordTeamData(_index, _card);
        FreshFateView(_group);
        // Reserve changes recompute the stat additions. "F0" rounds to whole numbers, so 123.6 is
        // shown as 124.
        buffListView[0].text = GameMessage.GetLang("Life") + " " + teamData.AdditionHP().ToString("F0");
        buffListView[1].text = GameMessage.GetLang("Attack1") + " " + teamData.AdditionATK().ToString("F0");
        buffListView[2].text = GameMessage.GetLang("Defend") + " " + teamData.AdditionDEF().ToString("F0");

        UIBalanceArenaBanGroup group = battleListView[_index];
        if (_card != null && _card.BalanceArenaTeamfreeId != 0)
        {
            if (_group != null)
            {
                bool isForbid = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard.BalanceArenaTeamfreeId == _group.card.BalanceArenaTeamfreeId;
                if (isForbid)
                    _group.SetCheckSprite("");
                else
                    _group.SetCheckSprite("SelectIcon");
            }
            group.SetCardGroupValue(_card);
            group.portraitSprite.color = Color.white;
            group.SetTeamType(teamData.type);
            group.SetOnClickCall(delegate
            {
                SetReserveView(_index, null);

            }, false);

        }
        else if (group != null)
        {

            cardListView.SetCheckSpriteByID(group.card, "");
            group.SetCardGroupValue(null);
        }
        battleListView[_index] = group;
        CheckTeamMembers();
    }

    /// <summary>
    /// 禁用卡牌槽
    /// </summary>
    /// <param name="_card"></param>
    private void SetForbidView(CardInfo _card, UIBalanceArenaBanGroup _group = null)
    {
        // The forbid card is always recorded at index 7. Fate lights are not redrawn for it.
        teamData.OnSetRecordTeamData(7, _card);

        if (_card != null && _card.BalanceArenaTeamfreeId != 0)
        {
            if (_group != null)
            {
                bool isForbid = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard.BalanceArenaTeamfreeId == _group.card.BalanceArenaTeamfreeId;
                if (isForbid)
                    _group.SetCheckSprite("");
                else
                    _group.SetCheckSprite("SelectIcon");
            }
            EnemyFobidView.SetCardGroupValue(_card);
            EnemyFobidView.portraitSprite.color = Color.white;
            EnemyFobidView.SetTeamType(teamData.type);
            EnemyFobidView.SetOnClickCall(delegate
            {
                SetForbidView(null);

            }, false);

        }
        else if (EnemyFobidView != null)
        {

            cardListView.SetCheckSpriteByID(EnemyFobidView.card, "");
            EnemyFobidView.SetCardGroupValue(null);
        }

        CheckTeamMembers();
    }

    /// <summary>
    /// Passes each of the seven recorded slot cards (indices 0-6, never 7) to its fate light group,
    /// together with the card being added, which may be null.
    /// </summary>
    private void FreshFateView(UIBaseCardGroup _addCard)
    {

        for (int j = 0; j != 4; j++)
        {
            //计算英灵
            CardInfo battleCard = teamData.recordBalanceTeamList[j];
            battleFateList[j].SetCardGroupValue(battleCard, _addCard, teamData);
        }

        for (int j = 0; j != 3; j++)
        {
            //计算英灵
            CardInfo battleCard = teamData.recordBalanceTeamList[j+4];
            battleFateList[j+4].SetCardGroupValue(battleCard, _addCard, teamData);
        }
    }

    /// <summary>
    /// 检查并刷新队伍中人员状态
    /// </summary>
    private void CheckTeamMembers()
    {
        // Example: with all seven slots filled and no forbid card, the flag ends true. If any slot
        // is empty, or the forbid slot is filled, it ends false.
        isSelectForbid = true;

        for (int i = 0; i < battleListView.Length; i++)
        {
            if (battleListView[i].sid == 0)
            {
                //如果队伍没满代表 能选择禁卡
                isSelectForbid = false;
            }
        }
        if (isSelectForbid)
            //在队伍已满的情况只判断禁卡
            isSelectForbid = EnemyFobidView.sid == 0;

        //遍历左侧的卡牌列表
        for (int i = cardListView.wrapGrid.FirstItemIndex; i < cardListView.wrapGrid.LastItemIndex; i++)
        {
            UIBalanceArenaBanGroup cardGroup = cardListView.wrapCardList[i];
          
            // While choosing the forbid card, only duplicates are greyed. Otherwise, cards the
            // defend team marks as not selectable are greyed as well.
            if (isSelectForbid)
            {
                
                // AddCardToTeam rejects any entry coloured grey, so these colours also decide
                // which clicks are accepted.
                cardGroup.portraitSprite.color = teamData.CheckSameMembers(cardGroup.card) ? Color.gray : Color.white;
            }
            else
            {
                
                cardGroup.portraitSprite.color = (teamData.CheckSameMembers(cardGroup.card) || PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.IsCanNotSelect(cardGroup.card)) ? Color.gray : Color.white;
            }
            cardGroup.toggleFate.value = teamData.CheckWillOpenFate(cardGroup.card);
            //让卡牌视图逻辑不受多余卡牌类型判断影响，直接取当前队伍的禁卡判断
            bool isForbid = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard.BalanceArenaTeamfreeId == cardGroup.card.BalanceArenaTeamfreeId;
            cardGroup.sptBan.gameObject.SetActive(isForbid);
        }
        // Saving is allowed only when the last entry of recordBalanceTeamList holds a card.
        btnSave.isEnabled = !(teamData.recordBalanceTeamList[teamData.recordBalanceTeamList.Count-1]==null);
    }

    private void RefreshTeamLeaderDesc()
    {
        // The first entry of recordBattle is taken as the leader. The text is cleared when there
        // is no leader or no skill record for its LeaderSkillID.
        if (teamData.recordBattle.Count == 0)
        {
            captainSkill.text = string.Empty;
            return;
        }
        CardInfo leaderCard = teamData.recordBattle[0];
        if (leaderCard == null)
        {
            captainSkill.text = string.Empty;
            return;
        }
        RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(leaderCard.cardData.LeaderSkillID);
        if (skillInfo != null)
            captainSkill.text = skillInfo.GetSkillDesc(leaderCard.leaderSkillLv);
        else
            captainSkill.text = string.Empty;
    }

    /////////CardGroup回调/////////

    /// <summary>
    /// 点击卡牌加入或移出队伍
    /// </summary>
    /// <param name="_cardGroup"></param>
    /// <param name="_card"></param>
    /// <param name="_index"></param>
    private void AddCardToTeam(UIBalanceArenaBanGroup _cardGroup, CardInfo _card, int _index)
    {
        // The first click on a card with its "new" marker appends the card's id and a comma to
        // newUnLockIdString. It adds the id to the dictionary once and stores the string under
        // "BalanceUnlockId" plus the player id.
        if (_cardGroup.sptNew.gameObject.activeSelf)
        {
            PluginSingleton<BalanceArenaMgr>.Instance.newUnLockIdString += _cardGroup.card.BalanceArenaTeamfreeId + ",";
            if (!PluginSingleton<BalanceArenaMgr>.Instance.NewUnLockCardBalanceIDList.ContainsKey(_cardGroup.card.BalanceArenaTeamfreeId))
            {
                PluginSingleton<BalanceArenaMgr>.Instance.NewUnLockCardBalanceIDList.Add(_cardGroup.card.BalanceArenaTeamfreeId, _cardGroup.card.BalanceArenaTeamfreeId);
            }
            LocalSave.SetString("BalanceUnlockId" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id, PluginSingleton<BalanceArenaMgr>.Instance.newUnLockIdString);
            _cardGroup.sptNew.gameObject.SetActive(false);
        }

        //如果卡牌已在队伍中，则从队伍中移除
        for (int i = 0; i != 4; ++i)
        {
            if (battleListView[i].sid != 0 && battleListView[i].sid == _card.sId)
            {
                SetBattleView(i, null);
                return;
            }
        }
        for (int i = 0, max = 3; i != max; i++)
        {
            if (battleListView[i + 4].sid != 0 && battleListView[i + 4].sid == _card.sId)
            {
                SetReserveView(i + 4, null);
                return;
            }
        }
        if (EnemyFobidView.sid != 0 && EnemyFobidView.sid == _card.sId)
        {
            SetForbidView(null);
            return;
        }
   


        //如果卡牌相同，则不进入
        if (teamData.IsExistTeamByRefID(_card.cardData.ID))
        {
            GameMessage.ShowMessage("WaringSameCard");
            return;
        }

        if (_cardGroup.portraitSprite.color == Color.gray)
        {
            return;
        }

        // Slots fill in a fixed order: first free battle slot, then reserve, then forbid. For
        // example, with slots 0 and 1 filled the card goes to slot 2. With all eight full, the
        // click does nothing.
        for (int i = 0; i != 4; ++i)
        {
            if (battleListView[i].sid == 0)
            {
                SetBattleView(i, _card, _cardGroup);
                return;
            }
        }
        for (int i = 0, max = 3; i != max; i++)
        {
            if (battleListView[i + 4].sid == 0)
            {
                SetReserveView(i + 4, _card, _cardGroup);
                return;
            }
        }
        if (EnemyFobidView.sid == 0)
        {
            SetForbidView(_card, _cardGroup);
            return;
        }
    }

    /// <summary>
    /// 进入已选择结构下视图
    /// </summary>
    /// <param name="_group"></param>
    /// <param name="_card"></param>
    /// <param name="_index"></param>
    private void EnterListView(UIBalanceArenaBanGroup _group, CardInfo _card, int _index)
    {
    }

    /// <summary>
    /// 退出已选择结构下视图
    /// </summary>
    /// <param name="_group"></param>
    /// <param name="_card"></param>
    /// <param name="_index"></param>
    private void OutListView(UIBalanceArenaBanGroup _group, CardInfo _card, int _index)
    {
    }

    private void CloseHandle()
    {
        // Close also saves the team, passing true where the save button passes false.
        teamData.SaveTeamMembers(OnReturn, true);
    }

    /// <summary>
    /// 外部打开的组织所有窗体的打开
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_teamData"></param>
    /// <param name="_isFirst"></param>
    public void OpenTeamWindow(TeamType _type, BalanceTeamData _teamData, bool _isFirst =false)
    {
        // The list shows OwnCardType.BalanceArenaDefMAP cards. The forbid slot is then set from
        // _teamData.forbidCard after the window is opened.
        cardListView.viewCardType = OwnCardType.BalanceArenaDefMAP;
        OpenTeamWindow(_teamData,_isFirst);
        SetForbidView(_teamData.forbidCard);
    }

    /// <summary>
    /// 打开自己组织队伍窗口
    /// </summary>
    /// <param name="_teamData"></param>
    /// <param name="_isFirst"></param>
    public void OpenTeamWindow(BalanceTeamData _teamData, bool _isFirst = false)
    {
        // teamData is set before Open because OnPreOpen reads it in RefreshTeam.
        teamData = _teamData;
        if (_isFirst)
        {
            BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide( GameMessage.GetLang("balanceArenaGuid"));
        }
        BaseWindowWrapper<BalanceArenaBanWindow>.Open();
    }


}
