/*
 * Drives the window where one card's red stage and level are shown and raised. OpenUpRedWindow
 * stores the card and resolves cardID, and only then opens the window. OnPreOpen registers three
 * network handlers and OnPreClose removes them. OnOpen runs Refresh, which draws the title, model,
 * stage markers, current and next attributes and cost list, and then calls OnSelect for the card's
 * current stage. The level-up button sends a single or a fast upgrade request, chosen by the
 * one-key flag saved in LocalSave. The level-update reply refreshes the window and then plays the
 * level effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using c2g;
using CrystalNetClient;
using core;

public class UpRedWindow : BaseWindowWrapper<UpRedWindow>
{
    /// <summary>
    /// Sizes of the fixed UI arrays below: 15 stage points, Tge01 to Tge15, and 5 level markers,
    /// State1 to State5. Stage and level numbers are 1-based, so number n lives in array slot n-1.
    /// </summary>
    private const int MaxRedStage = 15;
    private const int MaxRedLevel = 5;
    private const int MaxItemCount = 5;
    private const int MaxRedAttr = 8;

    private UIButton rule;
    private UILabelEx redUpTitle;
    private ModelPreview modelPreview;
    private UITexture avatar;
    private GameObject avatarControl;
    private UITable attrTable;
    private UITable nextAttrTable;
    private UIPanel avatarPanel;
    private GameObject Attr_Tmp;
    private GameObject NextAttr_Tmp;
    private GameObject select;
    private UIToggle oneKeyTog;
    private UIButton upLevelBtn;
    private UILabelEx upLevelMaxLbl;
    private GameObject upEffect;
    private GameObject unlockSkil;
    private UISprite skillIcon;
    private UILabelEx skillDesc;
    private GameObject pointValue;

    /// <summary>
    /// Set by OpenUpRedWindow before the window opens; almost every method dereferences it, so the
    /// window must not open without it.
    /// </summary>
    private CardInfo currentCard;
    /// <summary>
    /// Awakened cards use their ConnectionID here. This id is the key for GetUpRedTotalAttr,
    /// RefRedHeroSkill and RefRedUpGrade.
    /// </summary>
    private int cardID;
    private int preRedStage;
    /// <summary>
    /// Seconds the current reward slot has been held, added each frame by OnUpdateTime and reset to
    /// 0 on release.
    /// </summary>
    private float pressTime;
    private int clickIndex;
    /// <summary>
    /// Keeps the long-press tooltip from being shown again on every frame of one press.
    /// </summary>
    private bool isShowTips;
    /// <summary>
    /// LocalSave key for the one-key toggle; GetOneKey reads it and OnToggleChange writes it.
    /// </summary>
    private static string RedUp_OneKey = "RedUp_OneKey";


    private UILabelEx[] redUpAttrList = new UILabelEx[MaxRedAttr];
    private RedStageGroup[] redGroupList = new RedStageGroup[MaxRedStage];
    private RedStageGroup[] levelGroupList = new RedStageGroup[MaxRedLevel];
    /// <summary>
    /// Row pools that grow on demand: rows are cloned from templates and reused, and surplus rows
    /// are hidden rather than destroyed.
    /// </summary>
    private List<RedUpAttr> curAttrList = new List<RedUpAttr>();
    private List<RedUpAttr> nextAttrList = new List<RedUpAttr>();
    private BagItemGroup[] itemList = new BagItemGroup[MaxItemCount];

    /// <summary>
    /// Looks up every control by child path and wraps the repeated parts in group objects, each
    /// given its 1-based number.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        curAttrList.Clear();
        nextAttrList.Clear();

        rule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        EventDelegate.Set(rule.onClick, OpenRuleWnd);
        redUpTitle = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
        avatar = uiPrefab.GetChildControl<UITexture>("Avatar");
        avatarControl = uiPrefab.GetChildControl<Transform>("Avatar").gameObject;
        avatarPanel = uiPrefab.GetChildControl<UIPanel>("Avatar");
        subUIPanels.Add(avatarPanel);

        attrTable = uiPrefab.GetChildControl<UITable>("UISv_CurrentValue/Panel/UIGrid");
        nextAttrTable = uiPrefab.GetChildControl<UITable>("UISv_AfterValue/Panel/UIGrid");
        Attr_Tmp = uiPrefab.GetChildControl<Transform>("UISv_CurrentValue/Value").gameObject;
        NextAttr_Tmp = uiPrefab.GetChildControl<Transform>("UISv_AfterValue/Value").gameObject;
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("UISv_CurrentValue/Panel"));
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("UISv_AfterValue/Panel"));
        select = uiPrefab.GetChildControl<Transform>("Point/Select").gameObject;

        string path = string.Empty;
        for (int i = 0; i < redGroupList.Length; i++)
        {
            // Pads to two digits, so i = 0 gives "Point/Tge01" and i = 14 gives "Point/Tge15".
            path = string.Format("Point/Tge{0}", (i + 1).ToString("D2"));
            RedStageGroup redStageGroup = new RedStageGroup();
            redStageGroup.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject, i + 1);
            redGroupList[i] = redStageGroup;
        }

        for (int i = 0; i < levelGroupList.Length; i++)
        {
            // Level markers are not padded: "State/State1" to "State/State5".
            path = string.Format("State/State{0}", (i + 1));
            RedStageGroup _group = new RedStageGroup();
            _group.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject, i + 1);
            levelGroupList[i] = _group;
        }

        for (int i = 0; i < itemList.Length; i++)
        {
            path = string.Format("Reward/Reward{0}", i + 1);
            BagItemGroup itemGroup = new BagItemGroup();
            itemGroup.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
            itemList[i] = itemGroup;
        }

        for (int i = 0; i < MaxRedAttr; i++)
        {
            path = string.Format("PointValue/Value/Lbl_Value{0}", i + 1);
            redUpAttrList[i] = uiPrefab.GetChildControl<UILabelEx>(path);
            // Labels start blank; OnPressPointValue later fills only the first one.
            redUpAttrList[i].text = string.Empty;
        }

        // The toggle and the level-up button both sit under the first reward slot.
        oneKeyTog = uiPrefab.GetChildControl<UIToggle>("Reward/Reward1/Tge_OneKey");
        upLevelBtn = uiPrefab.GetChildControl<UIButton>("Reward/Reward1/Btn_LvUp");
        EventDelegate.Set(upLevelBtn.onClick, OnUpLevel);
        pointValue = uiPrefab.GetChildControl<Transform>("PointValue").gameObject;
        unlockSkil = uiPrefab.GetChildControl<Transform>("Skill/Spt_Lock").gameObject;
        skillIcon = uiPrefab.GetChildControl<UISprite>("Skill/Spt_Skill");
        skillDesc = uiPrefab.GetChildControl<UILabelEx>("Skill/Lbl_Effect");

        upEffect = uiPrefab.GetChildControl<Transform>("Effect_Shengjie").gameObject;
        upLevelMaxLbl = uiPrefab.GetChildControl<UILabelEx>("Lbl_Max");
    }

    /// <summary>
    /// The cost list and the next-level preview both depend on one-key mode, so both are rebuilt.
    /// OnSelect then redraws which level markers show the next-level effect.
    /// </summary>
    void OnToggleChange()
    {
        LocalSave.SetBool(RedUp_OneKey, oneKeyTog.value);
        RefreshItemList();
        RefreshNextAttribute();
        OnSelect(currentCard.redStage);
    }

    /// <summary>
    /// Both modes check IsCanRedUpGrade(true) before sending. Only the request differs: fast
    /// upgrade when one-key is on, single upgrade otherwise. The server's answer comes back through
    /// the S22xx handlers.
    /// </summary>
    void OnUpLevel()
    {
        if (GetOneKey())
        {
            if (currentCard.IsCanRedUpGrade(true))
            {
                PluginSingleton<ItemMgr>.Instance.C2203_RedUpgrade_FastUpGrade(currentCard.sId);
            }
            else
            {
                GameMessage.ShowMessage("RedMaterialNotEnough");
            }
        }
        else
        {
            if (currentCard.IsCanRedUpGrade(true))
            {
                PluginSingleton<ItemMgr>.Instance.C2201_RedUpgrade_UpGrade(currentCard.sId);
            }
            else
            {
                GameMessage.ShowMessage("RedMaterialNotEnough");
            }
        }
        // Redraws markers from the stage known now, before any server reply arrives.
        OnSelect(currentCard.redStage);
    }

    public void OpenUpRedWindow(CardInfo _card)
    {
        currentCard = _card;
        // Same awakened-card rule as in RefreshTop.
        cardID = currentCard.cardData.IsAwaken ? currentCard.cardData.ConnectionID : currentCard.cardData.ID;
        WindowManager.Instance.OpenAndRecordAllOpen<UpRedWindow>(this, PlayerResourceBarWindow.instance);
    }

    void OpenRuleWnd()
    {
        RuleWindow.instance.OpenWindow(RuleType.RedUpgrade);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PlayerResourceBarWindow.instance.SwitchWindow(ToggleWindow.GodTowerWindow);

        // Handlers live only while the window is open. OnPreClose removes the same three delegates
        // with the same ids.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(34, 1, S2201_RedUpgrade_UpGrade);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(34, 2, S2202_RedUpgrade_UpdateLevel);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(34, 3, S2203_RedUpgrade_FastUpGrade);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(34, 1, S2201_RedUpgrade_UpGrade);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(34, 2, S2202_RedUpgrade_UpdateLevel);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(34, 3, S2203_RedUpgrade_FastUpGrade);
    }


    protected override void OnOpen()
    {
        base.OnOpen();
        // Refresh sets the stage-point click handlers and the attribute rows before OnSelect draws
        // the level markers and the skill.
        Refresh();
        OnSelect(currentCard.redStage);
        EventDelegate.Set(oneKeyTog.onChange, OnToggleChange);
        oneKeyTog.value = GetOneKey();

        UIWidgetEffect.BeginEffect(this, "UI_UpRed_beijing", avatarPanel.gameObject, false);
        UIWidgetEffect.BeginEffect(this, "UI_UpRed_xuanzhong", select.gameObject, true);
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Clearing the field lets RefreshTop skip destroying a preview that is already gone.
        ModelPreviewManager.Instance.DestroyModelPreview(modelPreview, avatarControl, avatar);
        modelPreview = null;
    }

    void Refresh()
    {
        // Refresh order: top area, current attributes, next-level attributes, then the cost list.
        preRedStage = currentCard.redStage;
        RefreshTop();
        RefreshCurAttribute();
        RefreshNextAttribute();
        RefreshItemList();
    }

    /// <summary>
    /// Fills pooled rows from the card's total attributes at its current stage and level. For
    /// example, with 3 attributes and 5 rows, rows 0 to 2 are shown and rows 3 and 4 are hidden.
    /// With 6 attributes, a sixth row is cloned from Attr_Tmp.
    /// </summary>
    void RefreshCurAttribute()
    {
        Dictionary<BuffType, AttrInfo> _dic = currentCard.GetUpRedTotalAttr(cardID, currentCard.redStage, currentCard.redLevel);
        var _enum = _dic.Values.GetEnumerator();
        int i = 0;
        while (_enum.MoveNext())
        {
            if (i >= curAttrList.Count)
            {
                RedUpAttr redUpAttr = new RedUpAttr();
                redUpAttr.InitGroup(NGUITools.AddChild(attrTable.gameObject, Attr_Tmp));
                curAttrList.Add(redUpAttr);
            }
            curAttrList[i].parent.SetActive(true);
            curAttrList[i].SetAttrData(_enum.Current, false);
            i++;
        }

        for (int j = _dic.Count; j < curAttrList.Count; j++)
        {
            curAttrList[j].parent.SetActive(false);
        }
        // Re-lays out the table after rows are shown or hidden.
        attrTable.Reposition();
    }

    /// <summary>
    /// Previews attributes at the target level of the current stage: level 5 in one-key mode,
    /// otherwise redLevel + 1.
    /// </summary>
    void RefreshNextAttribute()
    {
        bool _oneKey = GetOneKey();
        int level = _oneKey ? 5 : (currentCard.redLevel + 1);
        Dictionary<BuffType, AttrInfo> _dic = currentCard.GetUpRedTotalAttr(cardID, currentCard.redStage, currentCard.redLevel);
        Dictionary<BuffType, AttrInfo> _nextdic = currentCard.GetUpRedTotalAttr(cardID, currentCard.redStage, level);
        var _nextenum = _nextdic.Values.GetEnumerator();
        int i = 0;

        while (_nextenum.MoveNext())
        {
            if (i >= nextAttrList.Count)
            {
                RedUpAttr redUpAttr = new RedUpAttr();
                redUpAttr.InitGroup(NGUITools.AddChild(nextAttrTable.gameObject, NextAttr_Tmp));
                nextAttrList.Add(redUpAttr);
            }

            nextAttrList[i].parent.SetActive(true);
            // The arrow shows when the buff is new or its value rises. For example, current 100
            // and next 120 shows the arrow; 100 and 100 does not.
            bool _isShow = _dic.ContainsKey(_nextenum.Current.buffType) ? (_nextenum.Current.AttrValue > _dic[_nextenum.Current.buffType].AttrValue) : true;
            nextAttrList[i].SetAttrData(_nextenum.Current, _isShow);
            i++;
        }

        for (int j = _nextdic.Count; j < nextAttrList.Count; j++)
        {
            nextAttrList[j].parent.SetActive(false);
        }
        nextAttrTable.Reposition();
    }

    /// <summary>
    /// Shows the stage name, rebuilds the 3D model preview for the card and marks stage progress on
    /// the 15 stage points.
    /// </summary>
    void RefreshTop()
    {
        redUpTitle.text = RefRedUpGrade.GetStageName(currentCard.redStage);
        int cardid = currentCard.cardData.IsAwaken ? currentCard.cardData.ConnectionID : currentCard.cardData.ID;
        RefCard card = RefCard.GetCardData(cardid);
        // A preview is created on every refresh; the previous one is destroyed first.
        if (modelPreview != null)
        {
            ModelPreviewManager.Instance.DestroyModelPreview(modelPreview, avatarControl, avatar);
            modelPreview = null;
        }
        modelPreview = ModelPreviewManager.Instance.CreateModelPreview(card, avatar);
        if (modelPreview != null)
        {
            // Click and drag on the avatar area are forwarded to the new preview.
            UIEventListener.Get(avatarControl).onClick = modelPreview.ClickAvatar;
            UIEventListener.Get(avatarControl).onDrag = modelPreview.DragAvatar;
        }

        for (int i = 0; i < MaxRedStage; i++)
        {
            // For example, with redStage 3, points 1 and 2 show complete, point 3 shows current,
            // and points 4 to 15 show neither.
            redGroupList[i].complete.gameObject.SetActive(redGroupList[i].index < currentCard.redStage);
            redGroupList[i].current.gameObject.SetActive(redGroupList[i].index == currentCard.redStage);
            // Copied into a local so each lambda captures its own stage number instead of the
            // shared loop variable.
            int tempIndex = redGroupList[i].index;
            EventDelegate.Set(redGroupList[i].btn.onClick, () => { OnSelect(tempIndex); });
        }
    }

    /// <summary>
    /// Takes a 1-based stage number. It moves the select highlight there, sets the effects on the
    /// five level markers for that stage and shows the skill tied to the stage.
    /// </summary>
    void OnSelect(int _index)
    {
        select.transform.parent = redGroupList[_index - 1].parent.transform;
        select.transform.localPosition = Vector3.zero;

        for (int i = 0; i < MaxRedLevel; i++)
        {
            // Past stage: every level shows the complete effect. Current stage: levels up to
            // redLevel are complete, and the rest depend on one-key mode. Future stage: all
            // effects are cleared.
            if (_index < currentCard.redStage)
            {
                // Effects start only when no reference is stored, so repeated OnSelect calls do
                // not stack copies. Nulling the reference after StopEffect allows a later restart.
                if (levelGroupList[i].effect == null)
                {
                    levelGroupList[i].effect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_huangse", levelGroupList[i].complete.gameObject, true);
                }
                UIWidgetEffect.StopEffect(levelGroupList[i].current.gameObject);
                levelGroupList[i].nextEffect = null;
            }
            else if (_index == currentCard.redStage)
            {
                if (levelGroupList[i].index <= currentCard.redLevel)
                {
                    if (levelGroupList[i].effect == null)
                    {
                        levelGroupList[i].effect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_huangse", levelGroupList[i].complete.gameObject, true);
                    }
                }
                else
                {
                    UIWidgetEffect.StopEffect(levelGroupList[i].complete.gameObject);
                    levelGroupList[i].effect = null;

                    // One-key mode marks every remaining level with the next effect; otherwise
                    // only redLevel + 1 is marked. For example, redStage 4, redLevel 2, one-key
                    // off, selecting 4: levels 1 and 2 are complete, level 3 is marked, and levels
                    // 4 and 5 show nothing.
                    if (GetOneKey())
                    {
                        if (levelGroupList[i].nextEffect == null)
                        {
                            levelGroupList[i].nextEffect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_lanse", levelGroupList[i].current.gameObject, true);
                        }
                    }
                    else
                    {
                        if (levelGroupList[i].index == currentCard.redLevel + 1)
                        {
                            if (levelGroupList[i].nextEffect == null)
                            {
                                levelGroupList[i].nextEffect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_lanse", levelGroupList[i].current.gameObject, true);
                            }
                        }
                        else
                        {
                            UIWidgetEffect.StopEffect(levelGroupList[i].current.gameObject);
                            levelGroupList[i].nextEffect = null;
                        }
                    }
                }
            }
            else
            {
                UIWidgetEffect.StopEffect(levelGroupList[i].complete.gameObject);
                UIWidgetEffect.StopEffect(levelGroupList[i].current.gameObject);
                levelGroupList[i].effect = null;
                levelGroupList[i].nextEffect = null;
            }


            // The trigger is added once and then reused. EventDelegate.Set replaces earlier
            // handlers, so each OnSelect rebinds the press to the selected stage.
            UIEventTrigger eventTrigger = levelGroupList[i].parent.AddMissingComponent<UIEventTrigger>();
            int tempStageIndex = _index;
            int tempIndex = levelGroupList[i].index;
            EventDelegate.Set(eventTrigger.onPress, () => { OnPressPointValue(tempStageIndex, tempIndex); });
            EventDelegate.Set(eventTrigger.onRelease, OnReleasePointValue);
        }

        RefRedHeroSkill skillref = RefRedHeroSkill.GetRef(cardID);
        RefIcon.SetSprite(skillIcon, skillref.Icon);
        int skillid = 0;
        bool _isUnlock = false;

        // Activation holds three ascending stage thresholds that split the stages into three
        // ranges, each with its own skill. For example, with thresholds 5, 10 and 15, selecting
        // stage 7 shows SkillIdList[1], unlocked once redStage exceeds 10. Beyond the last
        // threshold, skillid stays 0 and the skill shows as locked.
        if (_index <= skillref.Activation[0])
        {
            skillid = skillref.SkillIdList[0];
            _isUnlock = currentCard.redStage > skillref.Activation[0];
        }
        else if (_index > skillref.Activation[0] && _index <= skillref.Activation[1])
        {
            skillid = skillref.SkillIdList[1];
            _isUnlock = currentCard.redStage > skillref.Activation[1];
        }
        else if (_index > skillref.Activation[1] && _index <= skillref.Activation[2])
        {
            skillid = skillref.SkillIdList[2];
            // The last skill unlocks only when the card is at its red maximum.
            _isUnlock = currentCard.IsRedUpMax();
        }

        unlockSkil.SetActive(!_isUnlock);

        RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(skillid);
        skillDesc.text = skillInfo.GetSkillDesc(1);
        skillDesc.color = _isUnlock ? Color.green : Color.grey;
    }

    /// <summary>
    /// Shows the popup on the pressed level marker with that level's single attribute for the given
    /// stage.
    /// </summary>
    void OnPressPointValue(int _stage, int _level)
    {
        pointValue.SetActive(true);
        pointValue.transform.parent = levelGroupList[_level - 1].parent.transform;
        pointValue.transform.localPosition = Vector3.zero;

        // The reference key combines card and stage, so cardID 1234 at stage 3 gives 123403.
        RefRedUpGrade ruref = RefRedUpGrade.GetRef(cardID * 100 + _stage);
        for (int i = 0; i < MaxRedAttr; i++)
        {
            redUpAttrList[i].text = string.Empty;
        }
        // Takes a 0-based attribute index, so level 1 reads entry 0.
        redUpAttrList[0].text = ruref.GetSingleAttrInfo(_level - 1).GetDesc();
    }

    void OnReleasePointValue()
    {
        pointValue.SetActive(false);
    }

    /// <summary>
    /// Shows up to five cost entries for the current mode. Each count is white when the player owns
    /// enough and red otherwise. The Max label appears when there is nothing to pay.
    /// </summary>
    void RefreshItemList()
    {
        List<RewardStruct> rewards = currentCard.GetRedUpRewardList(GetOneKey());
        int _maxCount = Mathf.Min(itemList.Length, rewards.Count);
        for (int i = 0; i < _maxCount; i++)
        {
            itemList[i].parent.SetActive(true);
            itemList[i].SetData(rewards[i], false);
            itemList[i].SetCount(rewards[i].count.ToString(), false);
            // Counts above 99999 use the smaller font size, 32 instead of 40, so the number stays
            // readable.
            itemList[i].itemNumber.fontSize = (rewards[i].count > 99999) ? 32 : 40;
            switch (rewards[i].ItemType)
            {
                case PrizeType.Gold:
                    int myMoney = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.money;
                    itemList[i].itemNumber.color = myMoney >= rewards[i].count ? Color.white : Color.red;
                    break;
                case PrizeType.Item:

                    int myItem = PluginSingleton<ItemMgr>.Instance.GetItemCount(rewards[i].ItemID);
                    itemList[i].itemNumber.color = myItem >= rewards[i].count ? Color.white : Color.red;

                    int uniformID = rewards[i].UniformID;
                    int index = i;
                    // Item slots time the press: a short tap opens the item's sources and a long
                    // press shows a tooltip.
                    EventDelegate.Set(itemList[i].groupButton.onPress, () => { OnShowItemTips(index); });
                    EventDelegate.Set(itemList[i].groupButton.onRelease, () => { OnCloseItemTips(index); });
                    break;
                case PrizeType.Card:
                    // Owned copies of the same card count toward the cost, except the card being
                    // upgraded and any matching CardInfo.PredicateCard. Universal cards for the
                    // card's first star level are added.
                    List<CardInfo> listcard = PluginSingleton<CardListMgr>.Instance.GetRefIDList(rewards[i].ItemID);
                    listcard.Remove(currentCard);
                    listcard.RemoveAll(CardInfo.PredicateCard);
                    int universalCardCount = PluginSingleton<ItemMgr>.Instance.GetUniversalCount(RefCard.GetCardData(rewards[i].ItemID).StarLevel[0]);
                    itemList[i].itemNumber.color = listcard.Count + universalCardCount >= rewards[i].count ? Color.white : Color.red;
                    int cardId = rewards[i].ItemID;
                    itemList[i].SetOnClickCall(() => { OpenCardGetWay(cardId); }, false);
                    break;
                default:
                    break;
            }
        }

        for (int i = _maxCount; i < itemList.Length; i++)
        {
            itemList[i].parent.SetActive(false);
        }

        upLevelMaxLbl.SetActive(_maxCount == 0);
        // The button is disabled only when the card has reached its red maximum, whatever the cost
        // list holds.
        upLevelBtn.isEnabled = !currentCard.IsRedUpMax();
    }

    void OpenItemGetWay(int _uniformId)
    {
        GoodsApproachWindow.Open();
        GoodsApproachWindow.instance.SetData(_uniformId);
    }

    /// <summary>
    /// Starts per-frame timing of the press through the window manager's update event.
    /// </summary>
    void OnShowItemTips(int _clickIndex)
    {
        clickIndex = _clickIndex;
        EventDelegate.Add(WindowManager.Instance.onUpdate, OnUpdateTime);
    }

    /// <summary>
    /// Stops the timing first. A hold of up to 0.5 s counts as a tap and opens the item's source
    /// window; a longer hold hides the tooltip that OnUpdateTime showed. The reward list is read
    /// again in the current mode to find the clicked slot.
    /// </summary>
    void OnCloseItemTips(int _clickIndex)
    {
        EventDelegate.Remove(WindowManager.Instance.onUpdate, OnUpdateTime);
        if (pressTime <= 0.5f)
        {
            List<RewardStruct> rewards = currentCard.GetRedUpRewardList(GetOneKey());
            OpenItemGetWay(rewards[clickIndex].UniformID);
        }
        else
        {
            Singleton<ItemToolTips>.Instance.HideToolTips();
        }
        pressTime = 0;
        isShowTips = false;
    }

    /// <summary>
    /// Once the hold passes 0.5 s, the tooltip is shown one time for the pressed slot.
    /// </summary>
    void OnUpdateTime()
    {
        pressTime += Time.deltaTime;
        if (pressTime > 0.5f && !isShowTips)
        {
            isShowTips = true;
            List<RewardStruct> rewards = currentCard.GetRedUpRewardList(GetOneKey());
            Singleton<ItemToolTips>.Instance.ShowItemTips(itemList[clickIndex].parent, UIWidget.Pivot.Top, rewards[clickIndex]);
        }
    }

    void OpenCardGetWay(int _cardId)
    {
        CardManualAccessWindow.instance.OpenTheWindow(RefCard.GetCardData(_cardId));
    }

    /// <summary>
    /// Runs after the level-update reply. Refresh does not touch level-marker effects, so
    /// nextEffect still marks the levels flagged by the last OnSelect. Each flagged level plays a
    /// one-shot lighting effect with the UI shaded.
    /// </summary>
    void PlayEffect()
    {
        for (int i = 0; i < MaxRedLevel; i++)
        {
            if (levelGroupList[i].nextEffect != null)
            {
                UIWidgetEffect.StopEffect(levelGroupList[i].current.gameObject);
                UIEffectControl.Instance.ShadeNGUI(true);
                UINormalEffect _ue = UINormalEffect.BeginEffect(this, "UI_UpRed_dianliang", levelGroupList[i].current.gameObject, 0f, 1f, true);
                int temp = i;
                EventDelegate.Set(_ue.OnFinished, () =>
                {
                    levelGroupList[temp].effect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_huangse", levelGroupList[temp].complete.gameObject, true);
                    // After each light-up, the next marker gets its effect (single mode only). At
                    // the fifth level, the stage-up effect plays instead, then CardUpRedUpWindow
                    // opens; closing it redraws the markers for the new stage.
                    if (temp + 1 < 5 && !GetOneKey())
                    {
                        levelGroupList[temp + 1].nextEffect = UIWidgetEffect.BeginEffect(this, "UI_UpRed_lanse", levelGroupList[temp + 1].current.gameObject, true);
                    }
                    else if (temp + 1 == 5)
                    {
                        UINormalEffect _ne = UINormalEffect.BeginEffect(this, "UI_UpRed_shengjie", upEffect, 0f, 1f, true);
                        EventDelegate.Set(_ne.OnFinished, () =>
                        {
                            CardUpRedUpWindow.instance.OpenUpRedWindow(currentCard);
                        });
                        EventDelegate.Set(CardUpRedUpWindow.instance.OnCloseCallBack, () =>
                        {
                            OnSelect(currentCard.redStage);
                        });
                    }
                    UIEffectControl.Instance.ShadeNGUI(false);
                });
            }
        }
    }

    /// <summary>
    /// The only place the mode is read, so every view follows the saved toggle, not the control
    /// itself.
    /// </summary>
    bool GetOneKey()
    {
        return LocalSave.GetBool(RedUp_OneKey);
    }

    /// <summary>
    /// A non-OK result shows a message keyed by the enum name. Success shows nothing here; the
    /// visual update comes through the level-update handler.
    /// </summary>
    void S2201_RedUpgrade_UpGrade(NetworkPacket _msg)
    {
        S_RedUpgrade_UpGrade.data data = _msg.GetPacketData<S_RedUpgrade_UpGrade.data>();
        if (data.result != core.ProtoEnum.RedUpGradeResult.REDUP_GRADE_OK)
            GameMessage.ShowMessage(data.result.ToString());
    }

    /// <summary>
    /// Ignores the packet payload and redraws from currentCard, then animates the levels that were
    /// pending.
    /// </summary>
    void S2202_RedUpgrade_UpdateLevel(NetworkPacket _msg)
    {
        Refresh();
        PlayEffect();
    }

    void S2203_RedUpgrade_FastUpGrade(NetworkPacket _msg)
    {
        S_RedUpgrade_FastUpGrade.data data = _msg.GetPacketData<S_RedUpgrade_FastUpGrade.data>();
        if (data.result != core.ProtoEnum.RedUpGradeResult.REDUP_GRADE_OK)
            GameMessage.ShowMessage(data.result.ToString());
    }
}

/// <summary>
/// Shared wrapper for both stage points and level markers. It stores the 1-based number and the
/// running complete and next effects, which OnSelect checks so it does not start duplicates.
/// </summary>
public class RedStageGroup : UIGroup
{
    public UISprite current;
    public UISprite complete;
    public UIButtonEx btn;
    public UIWidgetEffect effect;
    public UIWidgetEffect nextEffect;
    public int index;

    public GameObject parent;

    public override void InitGroup(GameObject _parent, params object[] objs)
    {
        base.InitGroup(_parent);
        parent = _parent;
        // objs[0] must be a boxed int holding the 1-based number; any other type makes the cast
        // throw.
        index = (int)objs[0];
        current = _parent.GetChildControl<UISprite>("Current");
        complete = _parent.GetChildControl<UISprite>("Complete");
        btn = _parent.GetComponent<UIButtonEx>();
    }
}

/// <summary>
/// One attribute row cloned from a template: the value label is the root, with a name label and an
/// up arrow as children.
/// </summary>
public class RedUpAttr : UIGroup
{
    public UILabelEx attrLbl;
    public UILabelEx attrValue;
    public GameObject UpArrow;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        attrValue = _parent.GetComponent<UILabelEx>();
        attrLbl = _parent.GetChildControl<UILabelEx>("Lbl_Title");
        UpArrow = _parent.GetChildControl<Transform>("Spt_JT").gameObject;
    }

    /// <summary>
    /// The arrow is visible only when _isShow is true, which RefreshNextAttribute sets for new or
    /// increased values.
    /// </summary>
    public void SetAttrData(AttrInfo _attr, bool _isShow = false)
    {
        attrLbl.text = _attr.GetName();
        attrValue.text = _attr.AttrValue.ToString();
        UpArrow.SetActive(_isShow);
    }
}
