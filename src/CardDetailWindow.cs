/*
 * Shows a card detail window where the player picks a card from a list and views or upgrades it
 * across Hero, Detail, Skill and Awake tabs. OpenWindow stores the card and tab. OnPreOpen
 * registers network and broadcast handlers, which OnPreClose removes with the same keys. OnOpen
 * rebuilds the list and selects the stored card. Card clicks lead to RefreshWnd and tab changes to
 * RefreshWnd_IgnoreModel; both repaint the shared hints and then the active tab from currentCard.
 * Upgrade buttons send requests, and most reply handlers check the reply's card id against
 * currentCard before playing effects and repainting. The Init methods bind the controls and must
 * run before any refresh.
 */
using UnityEngine;

public partial class CardDetailWindow : BaseWindowWrapper<CardDetailWindow>
{
	private const int MaxRedStage = 15;

	/// <summary>
	/// Equals the number of red-level toggles (five), which is also the loop bound in InitHeroTab
	/// and RefreshUpRedInterface.
	/// </summary>
	private const int MaxRedLevel = 5;

	/// <summary>
	/// Equals the number of red-upgrade attribute labels (eight) that InitHeroTab binds and
	/// RefreshUpRedInterface fills.
	/// </summary>
	private const int MaxRedAttr = 8;

	/// <summary>
	/// Equals the number of red skill stage toggles (three) that InitHeroTab binds and
	/// RefreshUpRedInterface sets.
	/// </summary>
	private const int MaxRedSkill = 3;

	/// <summary>
	/// Effect names for the three steps of the star-up animation. The combine effect plays first
	/// over the window, the move effect then flies to the new star, and the fire effect flashes on
	/// it. OnStarLevelUp starts the chain.
	/// </summary>
	private const string UpgradeStarCombineEffectName = "UI_UpStar_S";

	private const string UpgradeStarFireEffectName = "UI_UpStar_F";

	private const string UpgradeStarMoveEffectName = "UI_UpStar_M";

	/// <summary>
	/// The three awake-tab panels. RefreshAwakeInfo keeps exactly one of them visible for the
	/// current card.
	/// </summary>
	private UnityEngine.GameObject wakeUpFinish;

	private UnityEngine.GameObject wakeUpCannot;

	private UnityEngine.GameObject awakeView;

	private UILabelEx Lbl_Condition1;

	private UILabelEx Lbl_Condition2;

	private UISprite awakeBeforeSprite;

	private UISprite awakeAfterSprite;

	private UnityEngine.GameObject qualityCondition;

	private UnityEngine.GameObject starCondition;

	private SpendItemGroup spendStone;

	/// <summary>
	/// Item id of the evolution stone, set to 100 by the constructor. RefreshAwakeCondition shows
	/// the player's stock of it, and ConfirmAwake checks it before sending the awake request.
	/// </summary>
	private int evolutionStoneId;

	private UIButtonEx awakeButton;

	private UILabelEx spendGoldLabel;

	private CardDetailWindow.ElementEffect elementEffectBefore;

	private CardDetailWindow.ElementEffect elementEffectAfter;

	private SkillGroup skillGroupBefore;

	private SkillGroup skillGroupAfter;

	/// <summary>
	/// Index (0 to 2) of the break sub-tab last shown: 0 is the break list, 1 the leader skill and
	/// 2 the active skill. Each sub-tab refresh sets it while its toggle is on. RefreshWnd and
	/// switching to a non-Awake tab reset it to 0, and RefreshAwakeInfo selects that sub-tab again.
	/// </summary>
	private int viewBreakIndex;

	private UIToggle[] toggleBreak;

	private UnityEngine.GameObject finishBg;

	private UnityEngine.GameObject containerBreak;

	private UIPanel proBreakPanel;

	private UITable proTable;

	private UIScrollView proScroll;

	/// <summary>
	/// Hidden row prefab that is cloned for every break row. Clones copy its inactive state, so the
	/// refresh code activates the rows it uses.
	/// </summary>
	private UnityEngine.GameObject breakPro_Template;

	/// <summary>
	/// Row that previews the next break. Its name starts with 0_, so the table's alphabetic sort
	/// keeps it above the finished rows, whose names start with 1_.
	/// </summary>
	private BreakProGroup nextBreakProGroup;

	/// <summary>
	/// Pool of rows for finished breaks. It grows on demand and never shrinks; surplus rows are
	/// hidden, not destroyed.
	/// </summary>
	private System.Collections.Generic.List<BreakProGroup> breakProGroupList;

	private UnityEngine.GameObject containeLeader;

	private UILabelEx skillLvLeader;

	private UILabelEx currentDescLeader;

	private UILabelEx nextDescLeader;

	private UILabelEx skillEffectLeader;

	private UITable itemGrodLeader;

	private UIButton breakLeader;

	/// <summary>
	/// Pooled cost slots for the leader-skill upgrade. They are handled like the break-row pool:
	/// created when short and hidden when surplus.
	/// </summary>
	private System.Collections.Generic.List<ItemGroup> costItemListLeader;

	private UnityEngine.GameObject tipMaxLeader;

	private UnityEngine.GameObject containeActive;

	private UILabelEx skillLvActive;

	private UILabelEx currentDescActive;

	private UILabelEx nextDescActive;

	private UILabelEx skillEffectActive;

	private UITable itemGrodActive;

	private UIButton breakActive;

	private System.Collections.Generic.List<ItemGroup> costItemListActive;

	private UnityEngine.GameObject tipMaxActive;

	private UIButton buttonClose;

	private UIButton addCardNum;

	/// <summary>
	/// Tab currently shown; it decides which section RefreshWnd_IgnoreModel repaints. OpenWindow
	/// and DetailToggle.ChangeTab set it.
	/// </summary>
	private CardDetailType togViewType;

	/// <summary>
	/// Tab toggles keyed by tab type. OnOpen, CheckGuideSkill and the go-awake button read tabs
	/// through the indexer, so every CardDetailType they use needs an entry.
	/// </summary>
	private System.Collections.Generic.Dictionary<CardDetailType, CardDetailWindow.DetailToggle> toggleList;

	private UILabelEx lblMaxHp;

	private UILabelEx lblAtk;

	private UILabelEx lblDef;

	private UILabelEx lblGrowMaxHp;

	private UILabelEx lblGrowAttack;

	private UILabelEx lblGrowDefense;

	private UILabelEx lblCrit;

	private UILabelEx lblCritResist;

	private UILabelEx lblParry;

	private UILabelEx lblPenetrate;

	private UILabelEx lblHit;

	private UILabelEx lblDodge;

	/// <summary>
	/// Bonus labels beside each stat. RefreshCardAttributes writes a plus-signed value into them,
	/// or empty text when the bonus is zero or below. The three growth bonus labels are hidden at
	/// init and are never written.
	/// </summary>
	private UILabelEx lblMaxHp_Add;

	private UILabelEx lblAtk_Add;

	private UILabelEx lblDef_Add;

	private UILabelEx lblGrowMaxHp_Add;

	private UILabelEx lblGrowAttack_Add;

	private UILabelEx lblGrowDefense_Add;

	private UILabelEx lblCrit_Add;

	private UILabelEx lblCritResist_Add;

	private UILabelEx lblParry_Add;

	private UILabelEx lblPenetrate_Add;

	private UILabelEx lblHit_Add;

	private UILabelEx lblDodge_Add;

	private UILabelEx cardIntroduce;

	/// <summary>
	/// Copy of the card taken right after an awake request is sent, while the card still holds its
	/// pre-awake state.
	/// </summary>
	public CardInfo lastCard;

	/// <summary>
	/// Card the window shows. Almost every refresh reads it, and most reply handlers compare its
	/// sId with the reply's card id.
	/// </summary>
	public CardInfo currentCard;

	private WrapCardListViewer<UICardGroup> cardListView;

	/// <summary>
	/// A single highlight sprite, reparented under whichever list cell shows currentCard. It is
	/// hidden when that cell leaves the visible range or is reused for another card.
	/// </summary>
	private UISprite cardSelect;

	private UISprite heroFlag;

	private UISprite skillFlag;

	private UILabelEx cardAmount;

	private UIButton atlas;

	private UILabelEx atlasTag;

	private UIButton btnRule;

	private UIButton faceBookShare;

	private UILabelEx cardName;

	private UISprite sptCardName;

	private UILabelEx cardLevel;

	private UILabelEx cardPower;

	private UILabelEx lblExp;

	private UIButtonEx buttonQuality;

	private UIButtonEx btnPreView;

	private UIButtonEx buttonUpgrade;

	private UIEventTrigger fateEvent;

	private UILabelEx fateState;

	private RuneEquipGroup[] runeEquipList;

	private NextRuneItemGroup[] nextRuneList;

	private UILabel lblNextRuneName;

	private UIPanel runePanel;

	/// <summary>
	/// Filled star and star background for each star slot, sized to MaxCardStarLevel.
	/// RefreshCardStars shows as many filled stars as the current star level and as many
	/// backgrounds as the maximum.
	/// </summary>
	private UnityEngine.GameObject[] currentStar;

	private UnityEngine.GameObject[] maxStar;

	private SpendItemGroup spendItem;

	private SpendItemGroup spendCard;

	/// <summary>
	/// Spare copies of the card that a star-up would consume. RefreshCostCardInfo rebuilds it and
	/// ConfirmUpStar reads it, so the cost view must be refreshed before the button sends.
	/// </summary>
	private System.Collections.Generic.List<CardInfo> spendData;

	private UILabelEx spendGold;

	/// <summary>
	/// Gold label colour captured at init. RefreshCostCardInfo uses it when the star-up is
	/// affordable and red when it is not.
	/// </summary>
	private UnityEngine.Color initColor;

	private UIButton buttonUpStar;

	private UIButton buttonGoAwake;

	private UnityEngine.GameObject maxStarTip;

	private UnityEngine.GameObject containerStarInfo;

	private UIGrid starGrid;

	private UITable fateTable;

	private UIPanel fatePanel;

	private System.Collections.Generic.List<UIFateGroup> fateList;

	private UILabelEx starLanguageLvl;

	private UISprite starLanguageTip;

	private UIButtonEx btnStarLanguage;

	private UISprite starLangeLock;

	private UIButtonEx btnGuardian;

	private UISprite sptGuardianTip;

	private UISprite sptGuardianLock;

	private UnityEngine.GameObject UpRedGo;

	private UILabelEx curRedStageLbl;

	private UIButton upRedBtn;

	private UISprite upRedIcon;

	private UnityEngine.GameObject noAttr;

	private UISprite redSkillIcon;

	private UIButton btnRedSkill;

	private UILabelEx redSkillName;

	private UILabelEx[] redUpAttrList;

	private UIToggle[] tgeLevelList;

	private UIToggle[] tgeSkillList;

	private UISprite activeIcon;

	private UILabelEx activeName;

	private UILabelEx leaderDesc;

	private UIEventTrigger btnActiveSkill;

	private UnityEngine.GameObject complexParent;

	private UISprite complexIcon;

	private UILabelEx complexName;

	private UIEventTrigger btnComplexSkill;

	private CardDetailWindow.UIToggleSkillGroup[] skillList;

	/// <summary>
	/// Passive skill slot shown in the skill detail panel. RefreshSkillInfo replays that slot's
	/// click after repainting, so the detail panel follows the new data.
	/// </summary>
	private int viewSkillIndex;

	private UnityEngine.GameObject skillSelect;

	private UIButton upgradeSkill;

	private UILabelEx upgradeSpend;

	private UILabelEx skillName;

	private UILabelEx skillLevel;

	private UILabelEx skillIntro;

	private UILabelEx currentDesc;

	private UILabelEx skillPoint;

	/// <summary>
	/// Slide tweens for the card, fate and rune panels. ToggleCardView, ToggleFateView and
	/// ToggleRuneView each play one of them forward and the other two back.
	/// </summary>
	private TweenPosition tweenCard;

	private ViewCardGroup cardAvatar;

	private UIPanel cardViewPanel;

	private UIButton scaleCard;

	/// <summary>
	/// Tweens on the card preview and its shade that zoom the card in and out together.
	/// </summary>
	private TweenPosition moveTween;

	private TweenScale scaleTween;

	private TweenEuler rotateTween;

	private TweenAlpha shadeTween;

	private UIEventTrigger shadeEvent;

	private TweenPosition tweenFate;

	private TweenPosition tweenRune;

	/// <summary>
	/// Allocates fixed-size slot arrays whose lengths match the control names bound later: five
	/// rune slots (Rune1 to Rune5), four passive skill slots (Tge_Skill0 to Tge_Skill3) and three
	/// break toggles. It also allocates five red-level toggles, eight attribute labels and three
	/// red skill toggles. The star arrays take their size from the configured maximum star level.
	/// </summary>
	public CardDetailWindow()
	{
		toggleList = new System.Collections.Generic.Dictionary<CardDetailType, CardDetailWindow.DetailToggle>();
		cardListView = new WrapCardListViewer<UICardGroup>();
		runeEquipList = new RuneEquipGroup[5];
		nextRuneList = new NextRuneItemGroup[5];
		currentStar = new UnityEngine.GameObject[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];
		maxStar = new UnityEngine.GameObject[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];
		spendItem = new SpendItemGroup();
		spendCard = new SpendItemGroup();
		fateList = new System.Collections.Generic.List<UIFateGroup>();
		redUpAttrList = new UILabelEx[8];
		tgeLevelList = new UIToggle[5];
		tgeSkillList = new UIToggle[3];
		skillList = new CardDetailWindow.UIToggleSkillGroup[4];
		spendStone = new SpendItemGroup();
		evolutionStoneId = 100;
		toggleBreak = new UIToggle[3];
		breakProGroupList = new System.Collections.Generic.List<BreakProGroup>();
		costItemListLeader = new System.Collections.Generic.List<ItemGroup>();
		costItemListActive = new System.Collections.Generic.List<ItemGroup>();
	}

    /// <summary>
    /// Binds the awake-tab controls under _parent. It wires the three break sub-tab toggles to
    /// their refresh methods and the two skill upgrade buttons to requests for currentCard. It
    /// creates the next-break row once and empties the pools, so it must run before
    /// RefreshAwakeInfo.
    /// </summary>
    private void InitAwakeShow(UnityEngine.GameObject _parent)
    {
        awakeView = _parent.GetChildControl<UnityEngine.Transform>("Container_Awake").gameObject;
        wakeUpFinish = _parent.GetChildControl<UnityEngine.Transform>("Spt_WakeUpFinish").gameObject;
        wakeUpCannot = _parent.GetChildControl<UnityEngine.Transform>("Spt_WakeUpCannot").gameObject;
        Lbl_Condition1 = awakeView.GetChildControl<UILabelEx>("Condition/Lbl_Condition1");
        Lbl_Condition2 = awakeView.GetChildControl<UILabelEx>("Condition/Lbl_Condition2");
        qualityCondition = awakeView.GetChildControl<UnityEngine.Transform>("Condition/Spt_Check").gameObject;
        starCondition = awakeView.GetChildControl<UnityEngine.Transform>("Condition/Spt_Check2").gameObject;
        spendStone.InitGroup(awakeView.GetChildControl<UnityEngine.Transform>("Condition/SpendItem").gameObject);
        awakeButton = awakeView.GetChildControl<UIButtonEx>("Btn_WakeUp");
        EventDelegate.Add(awakeButton.onClick, ConfirmAwake);
        spendGoldLabel = awakeView.GetChildControl<UILabelEx>("Lbl_SpendGold");
        elementEffectBefore = new CardDetailWindow.ElementEffect(awakeView.GetChildControl<UnityEngine.Transform>("Effect/Spt_Before").gameObject);
        elementEffectAfter = new CardDetailWindow.ElementEffect(awakeView.GetChildControl<UnityEngine.Transform>("Effect/Spt_After").gameObject);
        skillGroupBefore = new SkillGroup(awakeView.GetChildControl<UnityEngine.Transform>("Effect/Spt_SkillBefore").gameObject);
        skillGroupAfter = new SkillGroup(awakeView.GetChildControl<UnityEngine.Transform>("Effect/Spt_SkillAfter").gameObject);
        awakeBeforeSprite = awakeView.GetChildControl<UISprite>("Effect/Spt_WakeUpBefore");
        awakeAfterSprite = awakeView.GetChildControl<UISprite>("Effect/Spt_WakeUpAfter");
        finishBg = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Spt_BG").gameObject;
        toggleBreak[0] = wakeUpFinish.GetChildControl<UIToggle>("Tge_Breakthrough");
        EventDelegate.Add(toggleBreak[0].onChange, RefreshAwakeBreak);
        toggleBreak[1] = wakeUpFinish.GetChildControl<UIToggle>("Tge_CaptainSkill");
        EventDelegate.Add(toggleBreak[1].onChange, RefreshBreakLeader);
        toggleBreak[2] = wakeUpFinish.GetChildControl<UIToggle>("Tge_ActiveSkill");
        EventDelegate.Add(toggleBreak[2].onChange, RefreshBreakActive);
        containerBreak = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_Breakthrough").gameObject;
        proBreakPanel = wakeUpFinish.GetChildControl<UIPanel>("Container_Breakthrough/UISv_BG/Panel");
        proScroll = wakeUpFinish.GetChildControl<UIScrollView>("Container_Breakthrough/UISv_BG/Panel");
        proTable = wakeUpFinish.GetChildControl<UITable>("Container_Breakthrough/UISv_BG/Panel/UIGrid");
        if (proTable != null)
        {
            // Rows are ordered by GameObject name. RefreshAwakeBreak and ShowNewBreakProGroup
            // build the names so the next-break row comes first and finished breaks follow by
            // descending bId. Each reposition also resets the scroll view to its start.
            proTable.sorting = UITable.Sorting.Alphabetic;
            proTable.onReposition = proScroll.ResetPosition;
        }
        breakPro_Template = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_Breakthrough/UISv_BG/Prefab_Ability").gameObject;
        // Kept inactive so the template never shows as a row itself; the clones made from it start
        // inactive too.
        breakPro_Template.SetActive(false);
        breakProGroupList.Clear();
        nextBreakProGroup = new BreakProGroup();
        nextBreakProGroup.InitGroup(NGUITools.AddChild(proTable.gameObject, breakPro_Template));
        containeLeader = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_CaptainSkill").gameObject;
        skillLvLeader = wakeUpFinish.GetChildControl<UILabelEx>("Container_CaptainSkill/Lbl_CaptainSkillLevel");
        currentDescLeader = wakeUpFinish.GetChildControl<UILabelEx>("Container_CaptainSkill/Lbl_CurrentSkill");
        nextDescLeader = wakeUpFinish.GetChildControl<UILabelEx>("Container_CaptainSkill/Lbl_NextSkill");
        skillEffectLeader = wakeUpFinish.GetChildControl<UILabelEx>("Container_CaptainSkill/Lbl_StageEffect");
        itemGrodLeader = wakeUpFinish.GetChildControl<UITable>("Container_CaptainSkill/Container_Cost");
        breakLeader = wakeUpFinish.GetChildControl<UIButton>("Container_CaptainSkill/Btn_UpGrade");
        tipMaxLeader = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_CaptainSkill/Lbl_TipMax").gameObject;
        // Reads currentCard at click time, not at bind time, so the request always targets the
        // card selected when the button is pressed.
        EventDelegate.Add(breakLeader.onClick, delegate()
        {
            PluginSingleton<CardListMgr>.Instance.Send_UpgradeLeaderSkill(currentCard.sId);
        });
        costItemListLeader.Clear();
        containeActive = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_ActiveSkill").gameObject;
        skillLvActive = wakeUpFinish.GetChildControl<UILabelEx>("Container_ActiveSkill/Lbl_CaptainSkillLevel");
        currentDescActive = wakeUpFinish.GetChildControl<UILabelEx>("Container_ActiveSkill/Lbl_CurrentSkill");
        nextDescActive = wakeUpFinish.GetChildControl<UILabelEx>("Container_ActiveSkill/Lbl_NextSkill");
        skillEffectActive = wakeUpFinish.GetChildControl<UILabelEx>("Container_ActiveSkill/Lbl_StageEffect");
        itemGrodActive = wakeUpFinish.GetChildControl<UITable>("Container_ActiveSkill/Container_Cost");
        breakActive = wakeUpFinish.GetChildControl<UIButton>("Container_ActiveSkill/Btn_UpGrade");
        tipMaxActive = wakeUpFinish.GetChildControl<UnityEngine.Transform>("Container_ActiveSkill/Lbl_TipMax").gameObject;
        EventDelegate.Add(breakActive.onClick, delegate()
        {
            PluginSingleton<CardListMgr>.Instance.Send_UpgradeCardActiveSkill(currentCard.sId);
        });
        costItemListActive.Clear();
        subUIPanels.Add(proBreakPanel);
    }

	/// <summary>
	/// Chooses one of three panels. The cannot-awaken panel shows when the card is not awakened and
	/// lacks either a ConnectionID or an AwakenID. The finished panel shows when the card is
	/// awakened, and the awake conditions show otherwise. Example: IsAwaken false, ConnectionID 0
	/// and AwakenID 7 give the cannot-awaken panel, and nothing else is refreshed.
	/// </summary>
	private void RefreshAwakeInfo()
	{
		bool cannotAwaken = !this.currentCard.cardData.IsAwaken && (this.currentCard.cardData.ConnectionID == 0 || this.currentCard.cardData.AwakenID == 0);
		bool isAwaken = this.currentCard.cardData.IsAwaken;
		this.wakeUpCannot.SetActive(cannotAwaken);
		this.wakeUpFinish.SetActive(isAwaken);
		this.awakeView.SetActive(!isAwaken && !cannotAwaken);
		if (isAwaken)
		{
			// Setting a UIToggle to the value it already holds raises no change event. The sub-tab
			// handler is therefore executed directly, so the remembered break view repaints.
			this.toggleBreak[this.viewBreakIndex].value = true;
			EventDelegate.Execute(this.toggleBreak[this.viewBreakIndex].onChange);
		}
		else if (!isAwaken && !cannotAwaken)
		{
			this.RefreshAwakeCondition();
		}
	}

	/// <summary>
	/// Shows the break history of currentCard: an optional row for the next break, then one pooled
	/// row per CardBreakInfo in sorted order. It hides its container and returns when its toggle is
	/// off, so only the selected sub-tab sets viewBreakIndex.
	/// </summary>
	private void RefreshAwakeBreak()
	{
		this.containerBreak.SetActive(this.toggleBreak[0].value);
		if (!this.toggleBreak[0].value)
		{
			return;
		}
		this.viewBreakIndex = 0;
		// A breakOrder of 0 is treated as bad data: an error is logged and the rows are left as
		// they were. A breakOrder of -1 marks a card with no further break, which hides the
		// next-break row.
		if (this.currentCard.breakOrder == 0)
		{
			UnityEngine.Debug.LogError("出错了～currentCard.breakOrder 不应该存在为0的情况！");
			return;
		}
		System.Collections.Generic.List<CardBreakInfo> list = new System.Collections.Generic.List<CardBreakInfo>(this.currentCard.cardBreakInfos.Values);
		list.Sort(new System.Comparison<CardBreakInfo>(CardBreakInfo.Sort));
		if (this.currentCard.breakOrder != -1)
		{
			this.nextBreakProGroup.parent.SetActive(true);
			// The name 0_0000000000 sorts before every finished row, keeping the next-break
			// preview on top.
			this.nextBreakProGroup.parent.name = string.Format("{0}_{1:D10}", 0, 0);
			this.nextBreakProGroup.SetGroupValue(this.currentCard, null);
		}
		else
		{
			this.nextBreakProGroup.parent.SetActive(false);
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (i >= this.breakProGroupList.Count)
			{
				BreakProGroup breakProGroup = new BreakProGroup();
				breakProGroup.InitGroup(NGUITools.AddChild(this.proTable.gameObject, this.breakPro_Template));
				this.breakProGroupList.Add(breakProGroup);
			}
			CardBreakInfo cardBreakInfo = list[i];
			this.breakProGroupList[i].parent.SetActive(true);
			// A slide tween left running by ShowNewBreakProGroup would keep moving the row. It is
			// stopped here so the table layout alone sets the position.
			TweenPosition component = this.breakProGroupList[i].parent.GetComponent<TweenPosition>();
			if (component != null)
			{
				component.enabled = false;
			}
			this.breakProGroupList[i].SetGroupValue(this.currentCard, cardBreakInfo);
			// Subtracting bId from int.MaxValue and padding to ten digits makes alphabetic order
			// follow descending bId. Example: bId 5 gives 1_2147483642 and bId 7 gives
			// 1_2147483640, so break 7 is listed above break 5.
			this.breakProGroupList[i].parent.name = string.Format("{0}_{1:D10}", 1, 2147483647 - cardBreakInfo.bId);
		}
		// Pooled rows beyond the current count are hidden, not destroyed, so a later card with
		// more breaks reuses them.
		for (int j = list.Count; j < this.breakProGroupList.Count; j++)
		{
			this.breakProGroupList[j].parent.SetActive(false);
		}
		this.proTable.repositionNow = true;
	}

    /// <summary>
    /// Animates a newly completed break. It flashes the next-break row, swaps the finished row into
    /// the same spot, slides all rows down by their height, and then shows the next-break row again
    /// with fresh values. The screen stays shaded for the whole sequence. Every exit after shading
    /// turns it off, the last one only when the final tween ends.
    /// </summary>
    private System.Collections.IEnumerator ShowNewBreakProGroup(CardInfo _card, CardBreakInfo _breakInfo)
    {
        if (this.nextBreakProGroup == null || _breakInfo == null)
        {
            yield break;
        }
        UIEffectControl.Instance.ShadeNGUI(true);
        // The flash lasts 0.5 seconds and the wait below matches it, so the row hides only after
        // the effect ends.
        UINormalEffect.BeginEffect(this, "UI_Breach", this.nextBreakProGroup.parent, 0f, 0.5f, true);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.nextBreakProGroup.parent.SetActive(false);
        System.Collections.Generic.List<CardBreakInfo> breakInfos = new System.Collections.Generic.List<CardBreakInfo>(this.currentCard.cardBreakInfos.Values);
        breakInfos.Sort(new System.Comparison<CardBreakInfo>(CardBreakInfo.Sort));
        // Finds the reply's break info in the same sorted order RefreshAwakeBreak uses. idx
        // therefore picks the row that already shows this break, or one past the pool when the
        // break is new. A break missing from the card's list ends the animation.
        int idx = breakInfos.IndexOf(_breakInfo);
        if (idx == -1)
        {
            UIEffectControl.Instance.ShadeNGUI(false);
            yield break;
        }
        BreakProGroup newProGroup = null;
        if (idx >= this.breakProGroupList.Count)
        {
            newProGroup = new BreakProGroup();
            newProGroup.InitGroup(NGUITools.AddChild(this.proTable.gameObject, this.breakPro_Template));
            this.breakProGroupList.Add(newProGroup);
        }
        else
        {
            newProGroup = this.breakProGroupList[idx];
        }
        newProGroup.SetGroupValue(this.currentCard, _breakInfo);
        newProGroup.parent.SetActive(true);
        // Places the finished row where the next-break preview stood, so the preview appears to
        // turn into the completed break.
        newProGroup.parent.transform.localPosition = this.nextBreakProGroup.parent.transform.localPosition;
        newProGroup.parent.name = string.Format("{0}_{1:D10}", 1, 2147483647 - _breakInfo.bId);
        TweenPosition tween = newProGroup.parent.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
        // With no further break there is nothing to preview, so the animation stops after the
        // swap.
        if (_card.breakOrder == -1)
        {
            UIEffectControl.Instance.ShadeNGUI(false);
            yield break;
        }
		int i = 0;
        for (; i < this.breakProGroupList.Count; i++)
        {
            BreakProGroup group = this.breakProGroupList[i];
            UnityEngine.Vector3 pos = group.parent.transform.localPosition;
            UIWidget w = group.parent.GetComponent<UIWidget>();
            if (w == null)
            {
                continue;
            }
            // Each row drops by its own widget height over 0.5 seconds, matching the wait below.
            // Example: a row at y = -40 with height 80 slides to y = -120. Rows without a UIWidget
            // stay where they are.
            TweenPosition.Begin(group.parent, 0.5f, Unity.SetY(pos, pos.y - (float)w.height));
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.nextBreakProGroup.parent.SetActive(true);
        this.nextBreakProGroup.SetGroupValue(_card, null);
        // Replays the preview row's own TweenPosition from its start; the row is expected to carry
        // one. Shading ends when that tween finishes.
        TweenPosition tp = this.nextBreakProGroup.parent.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.Play(true);
        EventDelegate.Add(tp.onFinished, delegate()
        {
            UIEffectControl.Instance.ShadeNGUI(false);
        });
        yield break;
    }

	/// <summary>
	/// Fills the leader-skill break view. It shows the level as current/max, the descriptions of
	/// the current and next level, the list of stage bonuses, and the cost items with green or red
	/// counts. The upgrade button is enabled only when every cost item is in stock and the level is
	/// below the maximum.
	/// </summary>
	private void RefreshBreakLeader()
	{
		this.containeLeader.SetActive(this.toggleBreak[1].value);
		if (!this.toggleBreak[1].value)
		{
			return;
		}
		this.viewBreakIndex = 1;
		// Costs come from the break row for the card's current leader-skill level. When no such
		// row exists, no cost slot is touched and the button depends only on the level check.
		RefBreakSkill breakSkill = RefBreakSkill.GetBreakSkill(this.currentCard.cardData.LeaderSkillID, this.currentCard.leaderSkillLv);
		int maxBreakLevel = 1;
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		int breakLevel = 1;
		// Probes break levels from 1 upward until a level has no data. maxBreakLevel ends as the highest
		// defined level and serves as the max. Example: data for levels 1-4 gives "2/4" at level
		// 2. With no data at all, maxBreakLevel stays 1.
		for (;;)
		{
			RefBreakSkill breakSkill2 = RefBreakSkill.GetBreakSkill(this.currentCard.cardData.LeaderSkillID, breakLevel);
			if (breakSkill2 == null)
			{
				break;
			}
			maxBreakLevel = breakLevel;
			if (breakSkill2.ExtraSkill != 0)
			{
				RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(breakSkill2.ExtraSkill);
				// Stage bonuses at or below the current level get one colour tag and later stages
				// get another, so the stages already reached stand out.
				string value = (this.currentCard.leaderSkillLv >= breakLevel) ? "[FF4800]" : "[888888]";
				list.Add((GameMessage.GetLang("$Win_ActiveSkill_StageEffect", new object[]
				{
					breakLevel
				}) + refSkillInfo.GetSkillDesc(1)).FormatColorString(value));
			}
			breakLevel++;
		}
		// Joins the stage bonus lines one per line; with no stage bonus the label is left empty.
		this.skillEffectLeader.text = string.Join("\n", list.ToArray());
		RefSkillInfo refSkillInfo2 = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.LeaderSkillID);
		this.skillLvLeader.text = string.Format("{0}/{1}", this.currentCard.leaderSkillLv, maxBreakLevel);
		this.currentDescLeader.text = GameMessage.GetLang("$Win_ActiveSkill_CurrentSkill") + refSkillInfo2.GetSkillDesc(this.currentCard.leaderSkillLv);
		this.nextDescLeader.text = GameMessage.GetLang("$Win_ActiveSkill_NextSkill") + refSkillInfo2.GetSkillDesc(this.currentCard.leaderSkillLv + 1);
		// At the maximum level the upgrade button and the next-level text hide and the max tip
		// shows. Example: level 4 of 4 hides the button and shows the tip.
		this.breakLeader.gameObject.SetActive(this.currentCard.leaderSkillLv < maxBreakLevel);
		this.nextDescLeader.gameObject.SetActive(this.currentCard.leaderSkillLv < maxBreakLevel);
		this.tipMaxLeader.SetActive(this.currentCard.leaderSkillLv >= maxBreakLevel);
		bool enoughItems = true;
		if (breakSkill != null)
		{
			// Uses the shorter of the two cost lists, so every shown item has a count. Example:
			// with costs A x3 and B x2 and a stock of 5 A and 1 B, A shows green, B shows red, and
			// enoughItems becomes false.
			int costCount = Mathf.Min(breakSkill.CostItemList.Count, breakSkill.CostCountList.Count);
			for (int i = 0; i < costCount; i++)
			{
				ItemGroup itemGroup = null;
				// Cost slots are pooled. A slot is created only when the pool is short, and slots
				// beyond costCount are hidden.
				if (this.costItemListLeader.Count <= i)
				{
					itemGroup = new ItemGroup();
					itemGroup.InitGroup(NGUITools.AddChild(this.itemGrodLeader.gameObject, Singleton<CommonControlMgr>.Instance.PrefabItem));
					this.costItemListLeader.Add(itemGroup);
				}
				itemGroup = this.costItemListLeader[i];
				RefUniformItem @ref = RefUniformItem.GetRef(breakSkill.CostItemList[i]);
				int itemCount = ItemMgr.GetItemCount(@ref.ItemType, (long)@ref.ItemID);
				itemGroup.SetGroupValue(new RewardStruct(@ref, breakSkill.CostCountList[i]), false);
				itemGroup.UseItemTips(UIWidget.Pivot.Top);
				((UIWidget)itemGroup.itemNumber).color = ((itemCount >= breakSkill.CostCountList[i]) ? UnityEngine.Color.green : UnityEngine.Color.red);
				if (itemCount < breakSkill.CostCountList[i])
				{
					enoughItems = false;
				}
			}
			for (int j = costCount; j < this.costItemListLeader.Count; j++)
			{
				this.costItemListLeader[j].parent.SetActive(false);
			}
			this.itemGrodLeader.Reposition();
		}
		this.breakLeader.isEnabled = (enoughItems && this.currentCard.leaderSkillLv < maxBreakLevel);
	}

	/// <summary>
	/// Same layout and rules as RefreshBreakLeader, but driven by ActiveSkillID and activeSkillLv,
	/// with its own cost-slot pool and controls.
	/// </summary>
	private void RefreshBreakActive()
	{
		this.containeActive.SetActive(this.toggleBreak[2].value);
		if (!this.toggleBreak[2].value)
		{
			return;
		}
		this.viewBreakIndex = 2;
		// The maximum level is probed the same way as for the leader skill, trying levels 1, 2 and
		// so on until the data runs out.
		RefBreakSkill breakSkill = RefBreakSkill.GetBreakSkill(this.currentCard.cardData.ActiveSkillID, this.currentCard.activeSkillLv);
		int maxBreakLevel = 1;
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		int breakLevel = 1;
		for (;;)
		{
			RefBreakSkill breakSkill2 = RefBreakSkill.GetBreakSkill(this.currentCard.cardData.ActiveSkillID, breakLevel);
			if (breakSkill2 == null)
			{
				break;
			}
			maxBreakLevel = breakLevel;
			if (breakSkill2.ExtraSkill != 0)
			{
				RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(breakSkill2.ExtraSkill);
				string value = (this.currentCard.activeSkillLv >= breakLevel) ? "[FF4800]" : "[888888]";
				list.Add((GameMessage.GetLang("$Win_ActiveSkill_StageEffect", new object[]
				{
					breakLevel
				}) + refSkillInfo.GetSkillDesc(1)).FormatColorString(value));
			}
			breakLevel++;
		}
		this.skillEffectActive.text = string.Join("\n", list.ToArray());
		RefSkillInfo refSkillInfo2 = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.ActiveSkillID);
		this.skillLvActive.text = string.Format("{0}/{1}", this.currentCard.activeSkillLv, maxBreakLevel);
		this.currentDescActive.text = GameMessage.GetLang("$Win_ActiveSkill_CurrentSkill") + refSkillInfo2.GetSkillDesc(this.currentCard.activeSkillLv);
		this.nextDescActive.text = GameMessage.GetLang("$Win_ActiveSkill_NextSkill") + refSkillInfo2.GetSkillDesc(this.currentCard.activeSkillLv + 1);
		this.breakActive.gameObject.SetActive(this.currentCard.activeSkillLv < maxBreakLevel);
		this.nextDescActive.gameObject.SetActive(this.currentCard.activeSkillLv < maxBreakLevel);
		this.tipMaxActive.SetActive(this.currentCard.activeSkillLv >= maxBreakLevel);
		bool enoughItems = true;
		if (breakSkill != null)
		{
			int costCount = Mathf.Min(breakSkill.CostItemList.Count, breakSkill.CostCountList.Count);
			for (int i = 0; i < costCount; i++)
			{
				ItemGroup itemGroup = null;
				if (this.costItemListActive.Count <= i)
				{
					itemGroup = new ItemGroup();
					itemGroup.InitGroup(NGUITools.AddChild(this.itemGrodActive.gameObject, Singleton<CommonControlMgr>.Instance.PrefabItem));
					this.costItemListActive.Add(itemGroup);
				}
				itemGroup = this.costItemListActive[i];
				RefUniformItem @ref = RefUniformItem.GetRef(breakSkill.CostItemList[i]);
				int itemCount = ItemMgr.GetItemCount(@ref.ItemType, (long)@ref.ItemID);
				itemGroup.SetGroupValue(new RewardStruct(@ref, breakSkill.CostCountList[i]), false);
				itemGroup.UseItemTips(UIWidget.Pivot.Top);
				((UIWidget)itemGroup.itemNumber).color = ((itemCount >= breakSkill.CostCountList[i]) ? UnityEngine.Color.green : UnityEngine.Color.red);
				if (itemCount < breakSkill.CostCountList[i])
				{
					enoughItems = false;
				}
			}
			for (int j = costCount; j < this.costItemListActive.Count; j++)
			{
				this.costItemListActive[j].parent.SetActive(false);
			}
			this.itemGrodActive.Reposition();
		}
		this.breakActive.isEnabled = (enoughItems && this.currentCard.activeSkillLv < maxBreakLevel);
	}

	/// <summary>
	/// Shows what awakening needs and what it gives. The requirements come from the quality-up row
	/// named by AwakenID. A met condition turns its label green and shows its check mark; an unmet
	/// one is grey. The before side shows the current card and the after side the card named by
	/// ConnectionID, both at the card's current active-skill level.
	/// </summary>
	private void RefreshAwakeCondition()
	{
		RefQualityUpInfo qualityUpInfo = RefQualityUpInfo.GetQualityUpInfo(this.currentCard.cardData.AwakenID);
		this.Lbl_Condition1.text = GameMessage.GetLang("StartLevel", new object[]
		{
			qualityUpInfo.StarLevel
		});
		this.starCondition.gameObject.SetActive(this.currentCard.starLevel >= qualityUpInfo.StarLevel);
		if (this.currentCard.starLevel >= qualityUpInfo.StarLevel)
		{
			((UIWidget)this.Lbl_Condition1).color = UnityEngine.Color.green;
		}
		else
		{
			((UIWidget)this.Lbl_Condition1).color = UnityEngine.Color.gray;
		}
		this.Lbl_Condition2.text = GameMessage.GetLang("QualityLevel", new object[]
		{
			GameMessage.GetLang(qualityUpInfo.QualityLevel.ToString())
		});
		this.qualityCondition.SetActive(this.currentCard.quality >= (int)qualityUpInfo.QualityLevel);
		if (this.currentCard.quality >= (int)qualityUpInfo.QualityLevel)
		{
			((UIWidget)this.Lbl_Condition2).color = UnityEngine.Color.green;
		}
		else
		{
			((UIWidget)this.Lbl_Condition2).color = UnityEngine.Color.gray;
		}
		// Shows owned versus required evolution stones through the spend group.
		this.spendStone.SetSpendGroupValue(PrizeType.Item, this.evolutionStoneId, PluginSingleton<ItemMgr>.Instance.GetItemCount(this.evolutionStoneId), qualityUpInfo.EvolutionStoneCount, 0, false);
		this.spendGoldLabel.text = qualityUpInfo.GoldCount.ToString();
		// The gold label is green when CheckCurrency passes for the required gold and red when it
		// does not.
		if (PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Gold, qualityUpInfo.GoldCount, false))
		{
			((UIWidget)this.spendGoldLabel).color = UnityEngine.Color.green;
		}
		else
		{
			((UIWidget)this.spendGoldLabel).color = UnityEngine.Color.red;
		}
		RefIcon.SetSprite(this.awakeBeforeSprite, RefModel.GetModel(this.currentCard.cardData.ModelID).GetIconID());
		RefCard cardData = RefCard.GetCardData(this.currentCard.cardData.ConnectionID);
		RefIcon.SetSprite(this.awakeAfterSprite, RefModel.GetModel(cardData.ModelID).GetIconID());
		this.elementEffectBefore.SetGroupValue(this.currentCard.cardData.ElementID);
		this.elementEffectAfter.SetGroupValue(cardData.ElementID);
		this.skillGroupBefore.SetGroupValue(RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.ActiveSkillID), this.currentCard.activeSkillLv);
		this.skillGroupAfter.SetGroupValue(RefSkillInfo.GetRefSkillInfo(cardData.ActiveSkillID), this.currentCard.activeSkillLv);
	}

	/// <summary>
	/// Checks quality, then star level, then stones, and stops at the first shortfall with a notice
	/// naming it; gold is checked last. The awake request is sent only when every check passes.
	/// Example: a card short on both stars and quality reports only the quality shortfall.
	/// </summary>
	private void ConfirmAwake()
	{
		RefQualityUpInfo qualityUpInfo = RefQualityUpInfo.GetQualityUpInfo(this.currentCard.cardData.AwakenID);
		string msg = string.Empty;
		if (this.currentCard.quality < (int)qualityUpInfo.QualityLevel)
		{
			string lang = GameMessage.GetLang(qualityUpInfo.QualityLevel.ToString());
			msg = GameMessage.GetLang("CARD_AWAKEN_NOT_ENOUGH_QUALITY", new object[]
			{
				lang
			});
			GameMessage.ShowSystemNotice(msg, MessageWindowType.Text);
			return;
		}
		if (this.currentCard.starLevel < qualityUpInfo.StarLevel)
		{
			msg = GameMessage.GetLang("CARD_AWAKEN_NOT_ENOUGH_STARLEVEL", new object[]
			{
				qualityUpInfo.StarLevel
			});
			GameMessage.ShowSystemNotice(msg, MessageWindowType.Text);
			return;
		}
		if (ItemMgr.GetItemCount(PrizeType.Item, (long)this.evolutionStoneId) < qualityUpInfo.EvolutionStoneCount)
		{
			msg = GameMessage.GetLang("CARD_AWAKEN_NOT_ENOUGH_EVOLUTIONSTONE");
			GameMessage.ShowSystemNotice(msg, MessageWindowType.Text);
			return;
		}
		if (!ItemMgr.CheckItemCount(PrizeType.Gold, qualityUpInfo.GoldCount, 0, true, 0))
		{
			return;
		}
		PluginSingleton<CardListMgr>.Instance.Send_CardAwake(this.currentCard.sId);
		// The clone is taken after the send, while currentCard still holds its pre-awake data,
		// because the reply arrives later.
		this.lastCard = this.currentCard.Clone();
	}

	/// <summary>
	/// On success for the shown card, plays the awake animation on a controller attached to the
	/// NGUI camera. The card named by ConnectionID is passed as the before card and the current
	/// card data as the after card. The awake tab is then repainted. Any failure shows a message
	/// keyed by the result name.
	/// </summary>
	private void OnCardAwake(c2g.S_CardAwaken.data _data)
	{
		if (_data.result == core.ProtoEnum.CardAwakenResult.RESULT_SUCCEED)
		{
			if (_data.sId == this.currentCard.sId)
			{
				UnityEngine.GameObject gameObject = NGUITools.FindCameraForLayer(Layer.NGUILayer).gameObject;
				// AddMissingComponent reuses an existing controller, so repeated awakes restart
				// the same controller through RestartFSM.
				CardAwakeEffectController cardAwakeEffectController = NGUITools.AddMissingComponent<CardAwakeEffectController>(gameObject);
				RefCard cardData = RefCard.GetCardData(this.currentCard.cardData.ConnectionID);
				cardAwakeEffectController.beforeAwakeCardData = cardData;
				cardAwakeEffectController.afterAwakeCardData = this.currentCard.cardData;
				cardAwakeEffectController.RestartFSM();
				this.RefreshAwakeInfo();
			}
		}
		else
		{
			GameMessage.ShowMessage(_data.result.ToString(), new object[0]);
		}
	}

	/// <summary>
	/// Registers reply handlers by message group and id, plus window broadcasts and callbacks.
	/// Every registration here has a matching removal in OnPreClose with the same keys and
	/// delegate, so any handler added here must be removed there as well.
	/// </summary>
	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 2, new ProtolHandler.NetMessageHandler(this.OnGetCardInfoResult), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 12, new ProtolHandler.NetMessageHandler(this.OnCardLevelChange), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 16, new ProtolHandler.NetMessageHandler(this.OnUpgradeActiveSkill), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 18, new ProtolHandler.NetMessageHandler(this.OnStarLevelUp), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 19, new ProtolHandler.NetMessageHandler(this.OnUpgradeLeaderSkill), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 20, new ProtolHandler.NetMessageHandler(this.OnUpgradePassiveSkill), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 22, new ProtolHandler.NetMessageHandler(this.OnCardAwake), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 3, new ProtolHandler.NetMessageHandler(this.OnDeleteCard), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 99, new ProtolHandler.NetMessageHandler(this.OnPutonRune), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 100, new ProtolHandler.NetMessageHandler(this.OnCardQualityUpWithRune), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 104, new ProtolHandler.NetMessageHandler(this.OnUpdateCardRuneList), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 16, new ProtolHandler.NetMessageHandler(this.OnPlayerSkillPointChange), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(4, 18, new ProtolHandler.NetMessageHandler(this.OnQuerySpecialMoneyRefreshInfo), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 3, new ProtolHandler.NetMessageHandler(this.OnCurrencyChange), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 6, new ProtolHandler.NetMessageHandler(this.OnBuyGridLimit), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 55, new ProtolHandler.NetMessageHandler(this.S0337_CardBreak), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 57, new ProtolHandler.NetMessageHandler(this.S0339_CardReBreakComplete), false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(34, 4, new ProtolHandler.NetMessageHandler(this.S2204_RedUpgrade_BeginUpGrade), false);
		WinMsg.RegisterMsg(WinMsgType.RefreshItemNumber, new BroadcastCallBack(this.OnUpdateItemCout));
		WinMsg.RegisterMsg(WinMsgType.OnGuideUpgradeSkill, new BroadcastCallBack(this.OnGuideUpgradeSkill));
		WinMsg.RegisterMsg(WinMsgType.OK_CardLightenSkill, new BroadcastCallBack(this.OnCardLightenSkill));
		WinMsg.RegisterMsg(WinMsgType.OnGuardianInfoUpdate, new BroadcastCallBack(this.OnUpgradeGuardianInfo));
		// Calls RefreshSkillPointTip whenever the skill point label updates, which keeps the
		// recovery countdown current.
		EventDelegate.Add(this.skillPoint.UpdateCallBack, new EventDelegate.Callback(this.RefreshSkillPointTip));
		EventDelegate.Add(Launch.OnClickReturn, new EventDelegate.Callback(this.OnReturn));
		// When help is on, the rule button starts hidden. RefreshWnd_IgnoreModel shows it for the
		// tabs that have a help text.
		if (PluginSingleton<VersionMgr>.Instance.openhelp)
		{
			this.btnRule.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the card list, selects the stored card in it, and turns on the stored tab's toggle.
	/// If that toggle is already on, no change event fires.
	/// </summary>
	protected override void OnOpen()
	{
		base.OnOpen();
		this.cardListView.RefreshListView();
		this.cardListView.ClickItem(this.currentCard);
		if (!this.toggleList[this.togViewType].toggle.value)
		{
			this.toggleList[this.togViewType].toggle.value = true;
		}
	}

	/// <summary>
	/// Removes everything OnPreOpen added, then clears the card preview by passing it a null card.
	/// </summary>
	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 2, new ProtolHandler.NetMessageHandler(this.OnGetCardInfoResult));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 12, new ProtolHandler.NetMessageHandler(this.OnCardLevelChange));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 16, new ProtolHandler.NetMessageHandler(this.OnUpgradeActiveSkill));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 18, new ProtolHandler.NetMessageHandler(this.OnStarLevelUp));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 19, new ProtolHandler.NetMessageHandler(this.OnUpgradeLeaderSkill));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 20, new ProtolHandler.NetMessageHandler(this.OnUpgradePassiveSkill));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 22, new ProtolHandler.NetMessageHandler(this.OnCardAwake));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 3, new ProtolHandler.NetMessageHandler(this.OnDeleteCard));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 99, new ProtolHandler.NetMessageHandler(this.OnPutonRune));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 100, new ProtolHandler.NetMessageHandler(this.OnCardQualityUpWithRune));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 104, new ProtolHandler.NetMessageHandler(this.OnUpdateCardRuneList));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 16, new ProtolHandler.NetMessageHandler(this.OnPlayerSkillPointChange));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(4, 18, new ProtolHandler.NetMessageHandler(this.OnQuerySpecialMoneyRefreshInfo));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 3, new ProtolHandler.NetMessageHandler(this.OnCurrencyChange));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11, 6, new ProtolHandler.NetMessageHandler(this.OnBuyGridLimit));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 55, new ProtolHandler.NetMessageHandler(this.S0337_CardBreak));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 57, new ProtolHandler.NetMessageHandler(this.S0339_CardReBreakComplete));
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(34, 4, new ProtolHandler.NetMessageHandler(this.S2204_RedUpgrade_BeginUpGrade));
		WinMsg.UnregisterMsg(WinMsgType.RefreshItemNumber, new BroadcastCallBack(this.OnUpdateItemCout));
		WinMsg.UnregisterMsg(WinMsgType.OnGuideUpgradeSkill, new BroadcastCallBack(this.OnGuideUpgradeSkill));
		WinMsg.UnregisterMsg(WinMsgType.OK_CardLightenSkill, new BroadcastCallBack(this.OnCardLightenSkill));
		WinMsg.UnregisterMsg(WinMsgType.OnGuardianInfoUpdate, new BroadcastCallBack(this.OnUpgradeGuardianInfo));
		EventDelegate.Remove(this.skillPoint.UpdateCallBack, new EventDelegate.Callback(this.RefreshSkillPointTip));
		EventDelegate.Remove(Launch.OnClickReturn, new EventDelegate.Callback(this.OnReturn));
		this.ClearCardView();
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	/// <summary>
	/// Binds the detail tab's stat labels and description label; it must run before
	/// RefreshCardAttributes.
	/// </summary>
	private void InitDetailTab(UnityEngine.GameObject _parent)
	{
		this.lblMaxHp = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_LiveValue");
		this.lblAtk = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ATKValue");
		this.lblDef = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DefValue");
		this.lblGrowMaxHp = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_LiveUpdateValue");
		this.lblGrowAttack = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ATKUpdateValue");
		this.lblGrowDefense = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DefUpdateValue");
		this.lblCrit = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_CritValue");
		this.lblCritResist = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_TenacityValue");
		this.lblParry = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ParryValue");
		this.lblPenetrate = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_PenetrateValue");
		this.lblHit = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_HitValue");
		this.lblDodge = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DodgeValue");
		this.lblMaxHp_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_LiveValueAdd");
		this.lblAtk_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ATKValueAdd");
		this.lblDef_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DefValueAdd");
		this.lblGrowMaxHp_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_LiveUpdateValueAdd");
		this.lblGrowAttack_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ATKUpdateValueAdd");
		this.lblGrowDefense_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DefUpdateValueAdd");
		this.lblGrowMaxHp_Add.SetActive(false);
		this.lblGrowAttack_Add.SetActive(false);
		this.lblGrowDefense_Add.SetActive(false);
		this.lblCrit_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_CritValueAdd");
		this.lblCritResist_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_TenacityValueAdd");
		this.lblParry_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_ParryValueAdd");
		this.lblPenetrate_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_PenetrateValueAdd");
		this.lblHit_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_HitValueAdd");
		this.lblDodge_Add = _parent.GetChildControl<UILabelEx>("Container_Attribute/Lbl_DodgeValueAdd");
		this.cardIntroduce = _parent.GetChildControl<UILabelEx>("Container_Instruction/Lbl_InstructionInfo");
	}

	/// <summary>
	/// Hides the shared highlight when the given card is currentCard, so the highlight does not
	/// stay on a cell that is leaving or being reused.
	/// </summary>
	private void CardOutListView(UICardGroup _group, CardInfo _card, int _index)
	{
		if (_card == this.currentCard)
		{
			this.cardSelect.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the shared highlight onto the cell that shows currentCard. If the cell still carries
	/// the highlight but now shows another card, the highlight is hidden. The method also sets the
	/// cell's red tag.
	/// </summary>
	private void CardEnterListView(UICardGroup _group, CardInfo _card, int _index)
	{
		if (_card == this.currentCard)
		{
			this.cardSelect.transform.parent = _group.parent.transform;
			this.cardSelect.transform.localPosition = UnityEngine.Vector3.zero;
			this.cardSelect.gameObject.SetActive(true);
		}
		else if (this.cardSelect.transform.parent == _group.parent.transform)
		{
			this.cardSelect.gameObject.SetActive(false);
		}
		// The red tag appears only for cards in the normal team that can take at least one
		// upgrade: quality, rune, star, star language or red upgrade.
		bool showRedTag = (_card.IsCanQualityUp(false) || _card.IsCanEquipRune() || _card.IsCanStarUp(false) || _card.IsCanStarLangeUp() || _card.IsCanRedUpGrade(false)) && PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistTeamBySid(_card.sId);
		_group.ShowRedTag(showRedTag);
	}

	/// <summary>
	/// Makes the clicked card current. The highlight shows only when the index lies in the visible
	/// range, from FirstItemIndex inclusive to LastItemIndex exclusive. Example: with 10 to 18
	/// visible, index 18 hides it. Everything is then repainted, the model included.
	/// </summary>
	private void ClickCardGroup(UICardGroup _group, CardInfo _card, int _index)
	{
		this.currentCard = _card;
		if (_index >= this.cardListView.wrapGrid.FirstItemIndex && _index < this.cardListView.wrapGrid.LastItemIndex)
		{
			this.cardSelect.gameObject.SetActive(true);
			this.cardSelect.transform.parent = _group.parent.transform;
			this.cardSelect.transform.localPosition = UnityEngine.Vector3.zero;
		}
		else
		{
			this.cardSelect.gameObject.SetActive(false);
		}
		this.RefreshWnd();
	}

	/// <summary>
	/// Full repaint for a newly selected card. It resets the skill and break sub-views to their
	/// first entry, redraws the card model, and then refreshes the rest.
	/// </summary>
	private void RefreshWnd()
	{
		this.viewSkillIndex = 0;
		this.viewBreakIndex = 0;
		this.RefreshViewCard();
		this.RefreshWnd_IgnoreModel();
	}

	/// <summary>
	/// Shows the hero tab hint when any upgrade path is open. It uses the same five checks as the
	/// list red tag but without the team requirement. It also refreshes the owned-card count text.
	/// </summary>
	private void RefreshHeroFlag()
	{
		bool canUpgrade = this.currentCard.IsCanQualityUp(false) || this.currentCard.IsCanEquipRune() || this.currentCard.IsCanStarUp(false) || this.currentCard.IsCanStarLangeUp() || this.currentCard.IsCanRedUpGrade(false);
		this.heroFlag.gameObject.SetActive(canUpgrade);
		this.cardAmount.text = PluginSingleton<CardListMgr>.Instance.CardCountView();
	}

	/// <summary>
	/// The hint shows only when three things hold: the card is in the normal team, the player has
	/// the skill points one upgrade costs, and some passive skill can rise (SkillCanUpIndex is not
	/// -1).
	/// </summary>
	private void RefreshSkillFlag()
	{
		bool showSkillHint = PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistTeamBySid(this.currentCard.sId);
		showSkillHint &= PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.SkillPoint, PluginSingleton<GeneralDefine>.Instance.UpgradeSkillSPCost, false);
		int num = this.currentCard.SkillCanUpIndex();
		showSkillHint &= (num != -1);
		this.skillFlag.gameObject.SetActive(showSkillHint);
	}

	/// <summary>
	/// Repaints everything except the card model. Guide circles on the star, quality, rune and
	/// skill upgrade buttons are stopped first. The section refreshes start them again only where
	/// they still apply, so no circle lingers from the previous card.
	/// </summary>
	private void RefreshWnd_IgnoreModel()
	{
		UIWidgetEffect.StopEffect(this.buttonUpStar.gameObject);
		UIWidgetEffect.StopEffect(this.buttonQuality.gameObject);
		for (int i = 0; i < this.runeEquipList.Length; i++)
		{
			UIWidgetEffect.StopEffect(this.runeEquipList[i].tgeBall.gameObject);
		}
		UIWidgetEffect.StopEffect(this.upgradeSkill.gameObject);
		this.RefreshHeroFlag();
		this.RefreshSkillFlag();
		this.CheckGuideSkill();
		foreach (CardDetailWindow.DetailToggle current in this.toggleList.Values)
		{
			current.Refresh();
		}
		if (PluginSingleton<VersionMgr>.Instance.openhelp)
		{
			this.btnRule.gameObject.SetActive(false);
		}
		// EventDelegate.Set replaces the rule button's handler, so the button opens the help for
		// the tab just shown. The Awake tab leaves the button hidden.
		switch (this.togViewType)
		{
		case CardDetailType.Hero:
			this.RefreshHeroTab();
			if (PluginSingleton<VersionMgr>.Instance.openhelp)
			{
				this.btnRule.gameObject.SetActive(true);
				EventDelegate.Set(this.btnRule.onClick, new EventDelegate.Callback(this.OnHeroRuleBtnClick));
			}
			break;
		case CardDetailType.Detail:
			this.RefreshCardAttributes();
			if (PluginSingleton<VersionMgr>.Instance.openhelp)
			{
				this.btnRule.gameObject.SetActive(true);
				EventDelegate.Set(this.btnRule.onClick, new EventDelegate.Callback(this.OnDetailRuleBtnClick));
			}
			break;
		case CardDetailType.Skill:
			this.RefreshSkillInfo();
			if (PluginSingleton<VersionMgr>.Instance.openhelp)
			{
				this.btnRule.gameObject.SetActive(true);
				EventDelegate.Set(this.btnRule.onClick, new EventDelegate.Callback(this.OnSkillRuleBtnClick));
			}
			break;
		case CardDetailType.Awake:
			this.RefreshAwakeInfo();
			break;
		}
	}

	/// <summary>
	/// Fills the detail tab with base stats, growth, secondary stats and their bonuses, the card
	/// description, and the fate list.
	/// </summary>
	private void RefreshCardAttributes()
	{
		this.lblMaxHp.text = this.currentCard.GetBasicHp().ToString("F0");
		this.lblAtk.text = this.currentCard.GetBasicAtk().ToString("F0");
		this.lblDef.text = this.currentCard.GetBasicDef().ToString("F0");
		// Growth shows raw when viewGrowthValue is set. Otherwise it shows as a percentage of the
		// configured base, with two decimals. Example: growth 150 with CardHpBase 1000 gives 150 /
		// 10 = 15.00.
		if (PluginSingleton<VersionMgr>.Instance.viewGrowthValue)
		{
			this.lblGrowMaxHp.text = this.currentCard.GetGrowthHp().ToString("F0");
			this.lblGrowAttack.text = this.currentCard.GetGrowthAtk().ToString("F0");
			this.lblGrowDefense.text = this.currentCard.GetGrowthDef().ToString("F0");
		}
		else
		{
			this.lblGrowMaxHp.text = string.Format("{0:F2}", this.currentCard.GetGrowthHp() / (PluginSingleton<GeneralDefine>.Instance.CardHpBase / 100f));
			this.lblGrowAttack.text = string.Format("{0:F2}", this.currentCard.GetGrowthAtk() / (PluginSingleton<GeneralDefine>.Instance.CardAtkBase / 100f));
			this.lblGrowDefense.text = string.Format("{0:F2}", this.currentCard.GetGrowthDef() / (PluginSingleton<GeneralDefine>.Instance.CardDefBase / 100f));
		}
		// Secondary stats are scaled by card level: the total is divided by 100, multiplied by
		// level and rounded. Example: crit 250 at level 40 gives 2.5 * 40 = 100.
		this.lblCrit.text = (this.currentCard.GetTotalCrit(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		this.lblCritResist.text = (this.currentCard.GetTotalTenacity(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		this.lblDodge.text = (this.currentCard.GetTotalDodge(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		this.lblHit.text = (this.currentCard.GetTotalHit(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		this.lblParry.text = (this.currentCard.GetTotalParry(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		this.lblPenetrate.text = (this.currentCard.GetTotalPenetrate(TeamType.Normal) / 100f * (float)this.currentCard.level).ToString("F0");
		// One variable is reused for every bonus. A bonus of zero or less leaves its label empty,
		// and a positive one shows as +N rounded. Example: 12.6 shows as +13.
		float additionHp = this.currentCard.GetAdditionHp(TeamType.Normal);
		this.lblMaxHp_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionAtk(TeamType.Normal);
		this.lblAtk_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionDef(TeamType.Normal);
		this.lblDef_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionCritLevel(TeamType.Normal);
		this.lblCrit_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionTenacityLevel(TeamType.Normal);
		this.lblCritResist_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionHitLevel(TeamType.Normal);
		this.lblHit_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionDodgeLevel(TeamType.Normal);
		this.lblDodge_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionParryLevel(TeamType.Normal);
		this.lblParry_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		additionHp = this.currentCard.GetAdditionPenetrateLevel(TeamType.Normal);
		this.lblPenetrate_Add.text = ((additionHp <= 0f) ? string.Empty : string.Format("+{0:F0}", additionHp));
		this.cardIntroduce.text = this.currentCard.cardData.GetDescription();
		this.RefreshFateInfo();
	}

	/// <summary>
	/// With a null card, the first entry of the normal team's battle record is shown, so that
	/// record needs at least one card. The card panel snaps into view without animation before the
	/// window opens.
	/// </summary>
	public void OpenWindow(CardInfo _card, CardDetailType _type)
	{
		if (_card == null)
		{
			this.currentCard = PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordBattle[0];
		}
		else
		{
			this.currentCard = _card;
		}
		this.togViewType = _type;
		this.ToggleCardView(false);
		WindowManager.Instance.OpenAndRecordAllOpen<CardDetailWindow>(new BaseWindow[]
		{
			this
		});
	}

	private void OnHeroRuleBtnClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenAndShowRule(GameMessage.GetLang("RuleWindow_Title"), GameMessage.GetLang("RuleWindow_Carddetail_HeroHelp"));
	}

	private void OnDetailRuleBtnClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenAndShowRule(GameMessage.GetLang("RuleWindow_Title"), GameMessage.GetLang("RuleWindow_Carddetail_DetailHelp"));
	}

	private void OnSkillRuleBtnClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenAndShowRule(GameMessage.GetLang("RuleWindow_Title"), GameMessage.GetLang("RuleWindow_Carddetail_SkillHelp"));
	}

	/// <summary>
	/// Card info replies repaint only the skill tab, and only for the shown card.
	/// </summary>
	private void OnGetCardInfoResult(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardInfo.data packetData = _msg.GetPacketData<c2g.S_CardInfo.data>();
		if (this.currentCard.sId == packetData.card.sId)
		{
			this.RefreshSkillInfo();
		}
	}

	private void OnCardLevelChange(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardLevelChange.data packetData = _msg.GetPacketData<c2g.S_CardLevelChange.data>();
		if (this.currentCard.sId == packetData.sId)
		{
			this.RefreshWnd_IgnoreModel();
		}
	}

	/// <summary>
	/// For a successful star-up of the shown card, completes guide group 51 and starts the star-up
	/// animation. A failure shows a message keyed by the result name, whichever card it concerns.
	/// </summary>
	private void OnStarLevelUp(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardStarLevelUp.data packetData = _msg.GetPacketData<c2g.S_CardStarLevelUp.data>();
		if (packetData.result == core.ProtoEnum.StarLevelUpResult.RESULT_SUCCEED)
		{
			if (this.currentCard.sId == packetData.sId)
			{
				Singleton<GameGuideMgr>.Instance.FinishGuideGroup(51, true);
				this.OnStarLevelUp(packetData);
			}
		}
		else
		{
			GameMessage.ShowMessage(packetData.result.ToString(), new object[0]);
		}
	}

	private void OnPutonRune(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_PutonRune.data packetData = _msg.GetPacketData<c2g.S_PutonRune.data>();
		if (packetData.success)
		{
			this.RefreshCardInfo();
			this.cardListView.RefreshListView();
			this.RefreshHeroFlag();
		}
	}

	/// <summary>
	/// Success for the shown card starts the quality-up animation. A max-quality failure and every
	/// other failure each show their own fixed message.
	/// </summary>
	private void OnCardQualityUpWithRune(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardQualityUpWithRune.data packetData = _msg.GetPacketData<c2g.S_CardQualityUpWithRune.data>();
		switch (packetData.result)
		{
		case core.ProtoEnum.QualityUpResult.RESULT_SUCCEED:
			if (this.currentCard.sId == packetData.sId)
			{
				this.OnCardQualityLevelUp(packetData);
			}
			break;
		case core.ProtoEnum.QualityUpResult.FAIL_MAX_QUALITY:
			GameMessage.ShowMessage("QualityUpMax", new object[0]);
			break;
		default:
			GameMessage.ShowMessage("QualityUpFail", new object[0]);
			break;
		}
	}

	/// <summary>
	/// After handling the reply, redraws the shown card's list cell and selects the card again,
	/// even when the awake failed.
	/// </summary>
	private void OnCardAwake(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardAwaken.data packetData = _msg.GetPacketData<c2g.S_CardAwaken.data>();
		this.OnCardAwake(packetData);
		this.cardListView.RefreshCardView(this.currentCard);
		this.cardListView.ClickItem(this.currentCard);
	}

	private void OnDeleteCard(CrystalNetClient.NetworkPacket _msg)
	{
		this.cardListView.RefreshListView();
	}

	private void OnUpdateCardRuneList(CrystalNetClient.NetworkPacket _msg)
	{
		this.RefreshRuneInfo();
	}

	private void OnPlayerSkillPointChange(CrystalNetClient.NetworkPacket _msg)
	{
		this.RefreshSkillPointTip();
	}

	private void OnQuerySpecialMoneyRefreshInfo(CrystalNetClient.NetworkPacket _msg)
	{
		this.RefreshSkillPointTip();
	}

	private void OnCurrencyChange(CrystalNetClient.NetworkPacket _packet)
	{
		this.RefreshUpgradeSpendTextColor();
	}

	private void OnBuyGridLimit(CrystalNetClient.NetworkPacket _packet)
	{
		this.cardAmount.text = PluginSingleton<CardListMgr>.Instance.CardCountView();
	}

	/// <summary>
	/// On success, looks up the break info in the player's card list by card sId and bId; a bId
	/// with no matching break logs an error. The animation then runs as a coroutine started on
	/// uiWindow. On failure the break list is redrawn.
	/// </summary>
	private void S0337_CardBreak(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardBreak.data packetData = _msg.GetPacketData<c2g.S_CardBreak.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			CardInfo playerCardInfo = PluginSingleton<CardListMgr>.Instance.GetPlayerCardInfo(packetData.cardBreakInfo.cardSid);
			if (playerCardInfo != null)
			{
				CardBreakInfo cardBreakInfo = null;
				playerCardInfo.cardBreakInfos.TryGetValue(packetData.cardBreakInfo.bId, out cardBreakInfo);
				if (cardBreakInfo == null)
				{
					UnityEngine.Debug.LogError("数据错误....data.cardBreakInfo.bId：  " + packetData.cardBreakInfo.bId);
					return;
				}
				this.uiWindow.StartCoroutine(this.ShowNewBreakProGroup(this.currentCard, cardBreakInfo));
			}
		}
		else
		{
			this.RefreshAwakeBreak();
		}
	}

	private void S0339_CardReBreakComplete(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_CardReBreakComplete.data packetData = _msg.GetPacketData<c2g.S_CardReBreakComplete.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			this.RefreshAwakeBreak();
		}
	}

	/// <summary>
	/// On success, plays the red-upgrade opening effect on the quality button for 1.25 seconds and
	/// repaints the red-upgrade panel when it ends. Set replaces any earlier finish handler.
	/// </summary>
	private void S2204_RedUpgrade_BeginUpGrade(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_RedUpgrade_BeginUpGrade.data packetData = _msg.GetPacketData<c2g.S_RedUpgrade_BeginUpGrade.data>();
		if (packetData.result == core.ProtoEnum.RedUpGradeResult.SUCCESSED)
		{
			UINormalEffect uINormalEffect = UINormalEffect.BeginEffect(this, "UI_UpRedOpen", this.buttonQuality.gameObject, 0f, 1.25f, true);
			EventDelegate.Set(uINormalEffect.OnFinished, new EventDelegate.Callback(this.RefreshUpRedInterface));
		}
		else
		{
			GameMessage.ShowMessage(packetData.result.ToString(), new object[0]);
		}
	}

	/// <summary>
	/// Item counts affect costs and hints, so the whole window except the model is repainted. Each
	/// visible list cell is redrawn, from FirstItemIndex up to but not including LastItemIndex.
	/// </summary>
	private void OnUpdateItemCout(params object[] _objs)
	{
		this.RefreshWnd_IgnoreModel();
		for (int i = this.cardListView.wrapGrid.FirstItemIndex; i < this.cardListView.wrapGrid.LastItemIndex; i++)
		{
			this.cardListView.RefreshCardView(this.cardListView.wrapData[i]);
		}
	}

	/// <summary>
	/// A leader-skill upgrade plays its effect on the finished-awake background and repaints the
	/// awake tab, which reselects the remembered break sub-tab.
	/// </summary>
	private void OnUpgradeLeaderSkill(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_UpgradeCardLeaderSkillLvl.data packetData = _msg.GetPacketData<c2g.S_UpgradeCardLeaderSkillLvl.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			UINormalEffect.BeginEffect(this, "UI_Skillsupgrading", this.finishBg, 0f, 1f, true);
			this.RefreshAwakeInfo();
		}
	}

	private void OnUpgradeActiveSkill(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_UpgradeCardActiveSkillLvl.data packetData = _msg.GetPacketData<c2g.S_UpgradeCardActiveSkillLvl.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			UINormalEffect.BeginEffect(this, "UI_Skillsupgrading", this.finishBg, 0f, 1f, true);
			this.RefreshAwakeInfo();
		}
	}

	private void OnUpgradePassiveSkill(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_UpgradeCardPassiveSkillLvl.data packetData = _msg.GetPacketData<c2g.S_UpgradeCardPassiveSkillLvl.data>();
		this.OnUpgradePassiveSkill(packetData);
	}

	private void OnCardLightenSkill(params object[] _objs)
	{
		this.RefreshHeroFlag();
		this.RefreshUpgradeStarInfo();
	}

	private void OnUpgradeGuardianInfo(params object[] _objs)
	{
		this.RefreshGuardianTip();
	}

	/// <summary>
	/// Binds the hero tab: name and level labels, rune slots, star rows, star-up costs, star
	/// language, guardian and red-upgrade controls, and their buttons. Fate and next-rune controls
	/// are found under the window prefab rather than under _parent. Slot objects are created only
	/// when missing, so a second call rebinds the existing ones.
	/// </summary>
	protected void InitHeroTab(UnityEngine.GameObject _parent)
	{
		this.cardName = _parent.GetChildControl<UILabelEx>("Lbl_CardName");
		this.sptCardName = _parent.GetChildControl<UISprite>("Lbl_CardName/Spt_Quality");
		this.cardLevel = _parent.GetChildControl<UILabelEx>("Lbl_CardLevel");
		this.cardPower = _parent.GetChildControl<UILabelEx>("Lbl_CardPower");
		this.lblExp = _parent.GetChildControl<UILabelEx>("Lbl_CardExp");
		this.buttonQuality = _parent.GetChildControl<UIButtonEx>("Container_Rune/Btn_QualityUp");
		EventDelegate.Set(this.buttonQuality.onClick, new EventDelegate.Callback(this.GotoQualityUp));
		this.btnPreView = _parent.GetChildControl<UIButtonEx>("Container_Rune/Btn_PreView");
		this.buttonUpgrade = _parent.GetChildControl<UIButtonEx>("Btn_LevelUp");
		EventDelegate.Set(this.buttonUpgrade.onClick, new EventDelegate.Callback(this.GotoUpgrade));
		this.fateList.Clear();
		this.fateTable = this.uiPrefab.GetChildControl<UITable>("Container_Fate/UISv_Fate/Panel/UIGrid");
		this.fatePanel = this.uiPrefab.GetChildControl<UIPanel>("Container_Fate/UISv_Fate/Panel");
		for (int i = 0; i < this.runeEquipList.Length; i++)
		{
			if (this.runeEquipList[i] == null)
			{
				this.runeEquipList[i] = new RuneEquipGroup();
			}
			// Rune slots bind to Rune1 to Rune5 under Container_Rune. The next-rune slots below
			// bind to the same names under the prefab's rune view.
			this.runeEquipList[i].InitGroup(_parent.GetChildControl<UnityEngine.Transform>(string.Format("Container_Rune/Rune{0}", i + 1)).gameObject);
		}
		for (int j = 0; j < this.nextRuneList.Length; j++)
		{
			if (this.nextRuneList[j] == null)
			{
				this.nextRuneList[j] = new NextRuneItemGroup();
			}
			this.nextRuneList[j].InitGroup(this.uiPrefab.GetChildControl<UnityEngine.Transform>(string.Format("Container_RuneView/Container_Rune/Rune{0}", j + 1)).gameObject);
		}
		this.runePanel = _parent.GetChildControl<UIPanel>("Container_Rune");
		for (int k = 0; k < this.currentStar.Length; k++)
		{
			// Each star slot nests a filled star inside a background with the same name. The inner
			// object marks owned stars and the outer one marks slots up to the maximum.
			string path = string.Format("Container_Evolve/StarList/Grid_StarBg/Spt_Star{0}/Spt_Star{0}", k + 1);
			this.currentStar[k] = _parent.GetChildControl<UnityEngine.Transform>(path).gameObject;
			path = string.Format("Container_Evolve/StarList/Grid_StarBg/Spt_Star{0}", k + 1);
			this.maxStar[k] = _parent.GetChildControl<UnityEngine.Transform>(path).gameObject;
		}
		this.starGrid = _parent.GetChildControl<UIGrid>("Container_Evolve/StarList/Grid_StarBg");
		this.spendItem.InitGroup(_parent.GetChildControl<UnityEngine.Transform>("Container_Evolve/Spt_MaterialOne").gameObject);
		this.spendCard.InitGroup(_parent.GetChildControl<UnityEngine.Transform>("Container_Evolve/Spt_MaterialTwo").gameObject);
		this.spendGold = _parent.GetChildControl<UILabelEx>("Container_Evolve/Lbl_SpendGold");
		this.initColor = this.spendGold.color;
		this.buttonUpStar = _parent.GetChildControl<UIButton>("Container_Evolve/Btn_Upgrade");
		EventDelegate.Set(this.buttonUpStar.onClick, new EventDelegate.Callback(this.ConfirmUpStar));
		this.buttonGoAwake = _parent.GetChildControl<UIButton>("Btn_GoAwake");
		// Switches to the Awake tab by turning on its toggle; that toggle's change handler then
		// does the repaint.
		EventDelegate.Set(this.buttonGoAwake.onClick, delegate()
		{
			this.toggleList[CardDetailType.Awake].toggle.value = true;
		});
		this.maxStarTip = _parent.GetChildControl<UnityEngine.Transform>("Lbl_MaxStar").gameObject;
		this.containerStarInfo = _parent.GetChildControl<UnityEngine.Transform>("Container_Evolve").gameObject;
		this.lblNextRuneName = this.uiPrefab.GetChildControl<UILabel>("Container_RuneView/Lbl_Quailty");
		this.fateState = _parent.GetChildControl<UILabelEx>("Container_Fate/Lbl_Num");
		this.starLanguageLvl = _parent.GetChildControl<UILabelEx>("Container_Star/Lbl_Num");
		this.starLanguageLvl.gameObject.SetActive(true);
		this.starLanguageTip = _parent.GetChildControl<UISprite>("Container_Star/Spt_Tip");
		this.btnStarLanguage = _parent.GetChildControl<UIButtonEx>("Container_Star/Btn_Star");
		this.starLangeLock = _parent.GetChildControl<UISprite>("Container_Star/Spt_Lock");
		this.starLangeLock.gameObject.SetActive(true);
		EventDelegate.Set(this.btnStarLanguage.onClick, new EventDelegate.Callback(this.OnOpenStarLanguage));
		this.btnGuardian = _parent.GetChildControl<UIButtonEx>("Container_Guardian/Btn_Go");
		this.sptGuardianTip = _parent.GetChildControl<UISprite>("Container_Guardian/Spt_Tip");
		this.sptGuardianLock = _parent.GetChildControl<UISprite>("Container_Guardian/Spt_Lock");
		this.sptGuardianTip.gameObject.SetActive(true);
		EventDelegate.Set(this.btnGuardian.onClick, new EventDelegate.Callback(this.OnClickBtnGuardian));
		this.UpRedGo = _parent.GetChildControl<UnityEngine.Transform>("UpRed").gameObject;
		this.curRedStageLbl = _parent.GetChildControl<UILabelEx>("UpRed/Lbl_Lv");
		this.upRedBtn = _parent.GetChildControl<UIButton>("UpRed/Btn_LevelUp");
		this.upRedIcon = _parent.GetChildControl<UISprite>("UpRed/Btn_LevelUp/Spt_Flag");
		this.noAttr = _parent.GetChildControl<UnityEngine.Transform>("UpRed/Lbl_Not").gameObject;
		this.redSkillIcon = _parent.GetChildControl<UISprite>("UpRed/Skill/Spt_Skill");
		this.redSkillName = _parent.GetChildControl<UILabelEx>("UpRed/Skill/Lbl_Name");
		// Adds a UIButton to the red skill node, so a tap opens the red skill window.
		this.btnRedSkill = NGUITools.AddMissingComponent<UIButton>(_parent.GetChildControl<UnityEngine.Transform>("UpRed/Skill").gameObject);
		EventDelegate.Set(this.upRedBtn.onClick, delegate()
		{
			BaseWindowWrapper<UpRedWindow>.instance.OpenUpRedWindow(this.currentCard);
		});
		EventDelegate.Set(this.btnRedSkill.onClick, new EventDelegate.Callback(this.OnClickRedSkill));
		string path2 = string.Empty;
		// Resets the red-upgrade view: five stage toggles off, eight attribute labels empty and
		// three skill toggles off. RefreshUpRedInterface fills them later.
		for (int l = 0; l < 5; l++)
		{
			path2 = string.Format("UpRed/Stage/Tge{0}", l + 1);
			this.tgeLevelList[l] = _parent.GetChildControl<UIToggle>(path2);
			this.tgeLevelList[l].value = false;
		}
		for (int m = 0; m < 8; m++)
		{
			path2 = string.Format("UpRed/Value/Lbl_Value{0}", m + 1);
			this.redUpAttrList[m] = _parent.GetChildControl<UILabelEx>(path2);
			this.redUpAttrList[m].text = string.Empty;
		}
		for (int n = 0; n < 3; n++)
		{
			path2 = string.Format("UpRed/Skill/Stage/Tge{0}", n + 1);
			this.tgeSkillList[n] = _parent.GetChildControl<UIToggle>(path2);
			this.tgeSkillList[n].value = false;
		}
	}

	protected void GotoUpgrade()
	{
		DefaultOpen.OpenUpgradeWindow(UpgradeType.type_card, this.currentCard.sId);
	}

	/// <summary>
	/// The red upgrade is checked first and wins when both upgrades are possible. Otherwise a rune
	/// quality-up is sent only if IsCanQualityUp(true) passes. With neither possible, the click
	/// does nothing.
	/// </summary>
	protected void GotoQualityUp()
	{
		if (this.currentCard.IsCanRedUp())
		{
			PluginSingleton<ItemMgr>.Instance.C2204_RedUpgrade_BeginUpGrade(this.currentCard.sId);
		}
		else if (this.currentCard.IsCanQualityUp(true))
		{
			PluginSingleton<ItemMgr>.Instance.Send_CardQualityUpWithRune(this.currentCard.sId);
		}
	}

	/// <summary>
	/// A redStage of 0 shows the rune slots; any other stage shows the red-upgrade panel instead.
	/// </summary>
	protected void RefreshHeroTab()
	{
		this.RefreshFateInfo();
		this.RefreshUpgradeStarInfo();
		this.RefreshCardInfo();
		this.RefreshGuardianTip();
		if (this.currentCard.redStage == 0)
		{
			this.RefreshRuneInfo();
		}
		else
		{
			this.RefreshUpRedInterface();
		}
	}

	/// <summary>
	/// The name text is the quality colour prefix, the card name and the suffix from
	/// GetCardQualityName. Awakened cards get the awake icon unless their quality is 17 or more, in
	/// which case the quality icon is used again.
	/// </summary>
	private void RefreshName()
	{
		this.cardName.text = PluginSingleton<GeneralDefine>.Instance.GetCardQualityColor(this.currentCard.quality) + this.currentCard.cardData.GetName() + this.GetCardQualityName(this.currentCard.quality);
		RefIcon.SetSprite(this.sptCardName, (!this.currentCard.cardData.IsAwaken) ? PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(this.currentCard.quality) : "FightAwakeIcon");
		if (this.currentCard.quality >= 17)
		{
			RefIcon.SetSprite(this.sptCardName, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(this.currentCard.quality));
		}
	}

	/// <summary>
	/// Maps a quality to a name suffix, using one of two tables chosen by cardQualityName. With the
	/// flag on, each listed quality gets its own number from +1 to +15. With it off, several
	/// qualities share a suffix: Orange gives +1 instead of +3, and Tsi2 gives +5. Unlisted
	/// qualities get no suffix.
	/// </summary>
	public string GetCardQualityName(int _quality = 1)
	{
		CardQuality_NewType cardQuality_NewType = (CardQuality_NewType)_quality;
		if (PluginSingleton<VersionMgr>.Instance.cardQualityName)
		{
			switch (cardQuality_NewType)
			{
			case CardQuality_NewType.CardQuality_Blue:
				return "+1";
			case CardQuality_NewType.CardQuality_Purple:
				return "+2";
			case CardQuality_NewType.CardQuality_Orange:
				return "+3";
			case CardQuality_NewType.CardQuality_Max:
				return "+4";
			case CardQuality_NewType.CardQuality_Ten:
				return "+5";
			case CardQuality_NewType.CardQuality_Twe:
				return "+6";
			case CardQuality_NewType.CardQuality_Tfh:
				return "+7";
			case CardQuality_NewType.CardQuality_Tsi:
				return "+8";
			case CardQuality_NewType.CardQuality_Tsi1:
				return "+9";
			case CardQuality_NewType.CardQuality_Twt:
				return "+10";
			case CardQuality_NewType.CardQuality_Twt1:
				return "+11";
			case CardQuality_NewType.CardQuality_Tfo:
				return "+12";
			case CardQuality_NewType.CardQuality_Tfofe:
				return "+13";
			case CardQuality_NewType.CardQuality_Tsi2:
				return "+14";
			case CardQuality_NewType.CardQuality_Fte:
				return "+15";
			default:
				return string.Empty;
			}
		}
		else
		{
			switch (cardQuality_NewType)
			{
			case CardQuality_NewType.CardQuality_Blue:
			case CardQuality_NewType.CardQuality_Orange:
			case CardQuality_NewType.CardQuality_Twe:
			case CardQuality_NewType.CardQuality_Twt:
				return "+1";
			case CardQuality_NewType.CardQuality_Max:
			case CardQuality_NewType.CardQuality_Tfh:
			case CardQuality_NewType.CardQuality_Twt1:
				return "+2";
			case CardQuality_NewType.CardQuality_Tsi:
			case CardQuality_NewType.CardQuality_Tfo:
				return "+3";
			case CardQuality_NewType.CardQuality_Tfofe:
				return "+4";
			case CardQuality_NewType.CardQuality_Tsi2:
				return "+5";
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Experience shows as current/needed for the current level, for example 120/500.
	/// </summary>
	protected void RefreshCardInfo()
	{
		this.RefreshName();
		this.cardLevel.text = this.currentCard.level.ToString();
		this.cardPower.text = this.currentCard.GetCardPower(TeamType.Normal).ToString();
		this.lblExp.text = this.currentCard.exp + "/" + RefCardExp.GetUpgradeExp(this.currentCard.level);
	}

	/// <summary>
	/// Builds one fate entry per fate id of the card, from its hero equipment and the normal team,
	/// and counts the open ones. Entries are pooled like the break rows, and surplus entries are
	/// reset with null. The summary reads open/total, for example 2/5.
	/// </summary>
	protected void RefreshFateInfo()
	{
		System.Collections.Generic.List<EquipInfo> heroEquip = PluginSingleton<ItemMgr>.Instance.GetHeroEquip(this.currentCard.sId);
		int count = this.currentCard.cardData.FateID.Count;
		int num = 0;
		for (int i = 0; i < count; i++)
		{
			CardTeamData team = PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.Normal);
			// A fresh FateData is built for each fate id; its fateOpen flag counts toward the
			// summary.
			FateData fateData = new FateData(this.currentCard.cardData.FateID[i], this.currentCard.sId, heroEquip, team);
			if (fateData.fateOpen)
			{
				num++;
			}
			if (i >= this.fateList.Count)
			{
				UIFateGroup uIFateGroup = new UIFateGroup();
				uIFateGroup.InitGroup(NGUITools.AddChild(this.fateTable.gameObject, PluginSingleton<LocalAssetMgr>.Instance.Load_UIAsset<UnityEngine.GameObject>("FateTemp.prefab")));
				this.fateList.Add(uIFateGroup);
			}
			this.fateList[i].SetGroupValue(fateData);
		}
		for (int j = count; j < this.fateList.Count; j++)
		{
			this.fateList[j].SetGroupValue(null);
		}
		this.fateTable.repositionNow = true;
		this.fateState.text = string.Format("{0}/{1}", num, count);
	}

	/// <summary>
	/// StarLevel[1] is the card's maximum star level. Below it, the star rows and costs are shown.
	/// At or above it, the evolve area hides and a go-awake button appears, labelled awake or
	/// break-through depending on IsAwaken.
	/// </summary>
	protected void RefreshUpgradeStarInfo()
	{
		if (this.currentCard == null)
		{
			return;
		}
		int num = this.currentCard.cardData.StarLevel[1];
		int starLevel = this.currentCard.starLevel;
		this.maxStarTip.SetActive(starLevel >= num);
		this.containerStarInfo.SetActive(starLevel < num);
		this.buttonUpStar.gameObject.SetActive(starLevel < num);
		this.buttonGoAwake.gameObject.SetActive(starLevel >= num);
		this.buttonGoAwake.gameObject.GetChildControl<UILabelEx>("Lbl_Upgrade").text = ((!this.currentCard.cardData.IsAwaken) ? "$Win_CardDetail_WakeUp" : "$Win_CardDetail_BreakThrough");
		if (starLevel < num)
		{
			this.RefreshCardStars();
			this.RefreshCostCardInfo();
		}
		// The star-up guide circle follows IsCanStarUp(false) and is stopped whenever that check
		// fails.
		if (this.currentCard.IsCanStarUp(false))
		{
			UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", this.buttonUpStar.gameObject, true);
		}
		else
		{
			UIWidgetEffect.StopEffect(this.buttonUpStar.gameObject);
		}
		// A star language level counts as reached only once its value hits AddLimit. Example:
		// level 3 with a value below the limit shows 2/max, and at the limit 3/max. A missing
		// upgrade row ends the method and leaves the earlier display.
		if (this.currentCard.CheckOpenStarLanguage())
		{
			RefStarLangUpgrade refStarLangUpgrade = RefStarLangUpgrade.GetRef(this.currentCard.cardData, this.currentCard.starLangInfo.starLangLevel);
			if (refStarLangUpgrade == null)
			{
				return;
			}
			int shownLevel = (this.currentCard.starLangInfo.starLangValue != refStarLangUpgrade.AddLimit) ? (this.currentCard.starLangInfo.starLangLevel - 1) : this.currentCard.starLangInfo.starLangLevel;
			this.starLanguageLvl.text = string.Format("{0}/{1}", shownLevel, this.currentCard.starLangInfo.maxStarLangLvl);
			this.starLanguageLvl.gameObject.SetActive(true);
			this.starLanguageTip.gameObject.SetActive(this.currentCard.starLangInfo.CheckCanUpgradeOrLighten());
			this.starLangeLock.gameObject.SetActive(false);
		}
		else
		{
			this.starLanguageTip.gameObject.SetActive(false);
			this.starLanguageLvl.gameObject.SetActive(false);
			this.starLangeLock.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Example: star level 3 of a maximum of 6 turns on filled stars 0 to 2 and backgrounds 0 to 5,
	/// and hides the rest. At the maximum no star is touched, but the grid is repositioned either
	/// way.
	/// </summary>
	protected void RefreshCardStars()
	{
		if (this.currentCard == null)
		{
			return;
		}
		int num = this.currentCard.cardData.StarLevel[1];
		int starLevel = this.currentCard.starLevel;
		if (starLevel < num)
		{
			for (int i = 0; i < this.currentCard.starLevel; i++)
			{
				this.currentStar[i].SetActive(true);
			}
			for (int j = this.currentCard.starLevel; j < this.currentStar.Length; j++)
			{
				this.currentStar[j].SetActive(false);
			}
			for (int k = 0; k < num; k++)
			{
				this.maxStar[k].SetActive(true);
			}
			for (int l = num; l < this.maxStar.Length; l++)
			{
				this.maxStar[l].SetActive(false);
			}
		}
		this.starGrid.repositionNow = true;
	}

	/// <summary>
	/// The lock shows while the guardian feature is locked. The tip shows when a guardian is free
	/// and none is assigned to this card.
	/// </summary>
	protected void RefreshGuardianTip()
	{
		this.sptGuardianLock.gameObject.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(UnlockType.Guardian));
		this.sptGuardianTip.gameObject.SetActive(PluginSingleton<GuardianMgr>.Instance.IsGuardianFree() && PluginSingleton<GuardianMgr>.Instance.GetGuardianInfoByCardSid(this.currentCard.sId) == null);
	}

	/// <summary>
	/// Shows the star-up costs looked up by StarLevel[0] and the current star level: gold, one item
	/// and spare copies of the card.
	/// </summary>
	private void RefreshCostCardInfo()
	{
		if (this.currentCard == null)
		{
			return;
		}
		RefStarLvlUpInfo upgradeInfo = RefStarLvlUpInfo.GetUpgradeInfo(this.currentCard.cardData.StarLevel[0], this.currentCard.starLevel);
		this.spendGold.text = upgradeInfo.GoldExpense.ToString();
		this.spendGold.color = (ItemMgr.CheckItemCount(PrizeType.Gold, upgradeInfo.GoldExpense, 0, false, 0) ? this.initColor : UnityEngine.Color.red);
		int id = this.currentCard.cardData.ID;
		// Only the first cost item found in the item table is shown; the loop stops there.
		for (int i = 0; i < upgradeInfo.UseItemList.Count; i++)
		{
			RefItem @ref = RefItem.GetRefItem(upgradeInfo.UseItemList[i]);
			if (@ref != null)
			{
				this.spendItem.SetSpendGroupValue(PrizeType.Item, @ref.ID, PluginSingleton<ItemMgr>.Instance.GetItemCount(@ref.ID), upgradeInfo.ItemCountList[i], 0, false);
				break;
			}
		}
		// Candidates are cards with the same ref ID, minus the card itself and minus those
		// CardInfo.PredicateCard matches.
		this.spendData = PluginSingleton<CardListMgr>.Instance.GetRefIDList(this.currentCard.cardData.ID);
		this.spendData.Remove(this.currentCard);
		this.spendData.RemoveAll(new System.Predicate<CardInfo>(CardInfo.PredicateCard));
		int universalCount = PluginSingleton<ItemMgr>.Instance.GetUniversalCount(this.currentCard.cardData.StarLevel[0]);
		// When universal substitutes exist for this StarLevel[0], their count is passed with the
		// flag set, so the spend group can include them.
		if (universalCount != 0)
		{
			this.spendCard.SetSpendGroupValue(PrizeType.Card, id, this.spendData.Count, upgradeInfo.CardExpense, universalCount, true);
		}
		else
		{
			this.spendCard.SetSpendGroupValue(PrizeType.Card, id, this.spendData.Count, upgradeInfo.CardExpense, 0, false);
		}
	}

	/// <summary>
	/// Sends up to CardExpense spare card ids from spendData. If there are too few, universal items
	/// cover the shortfall once the player confirms. Example: CardExpense 3 with one spare sends
	/// one id after asking to use 2 universal items; Cancel sends nothing.
	/// </summary>
	protected void ConfirmUpStar()
	{
		if (this.currentCard.IsCanStarUp(true))
		{
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
			RefStarLvlUpInfo upgradeInfo = RefStarLvlUpInfo.GetUpgradeInfo(this.currentCard.cardData.StarLevel[0], this.currentCard.starLevel);
			for (int i = 0; i < upgradeInfo.CardExpense; i++)
			{
				if (this.spendData.Count > i)
				{
					list.Add(this.spendData[i].sId);
				}
			}
			if (this.spendData.Count >= upgradeInfo.CardExpense)
			{
				PluginSingleton<CardListMgr>.Instance.Send_CardStarLevelUp(this.currentCard.sId, list);
			}
			else
			{
				int num = upgradeInfo.CardExpense - this.spendData.Count;
				string universalName = PluginSingleton<ItemMgr>.Instance.GetUniversalName(this.currentCard.cardData.StarLevel[0]);
				BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("ConsumeUniversal", new object[]
				{
					num,
					universalName
				}), GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), new EventDelegate.Callback(UnityEngine.UnityEngineExtends.DoNothing), delegate
				{
					PluginSingleton<CardListMgr>.Instance.Send_CardStarLevelUp(this.currentCard.sId, list);
				}, false);
			}
		}
	}

	/// <summary>
	/// Opens the star language window only when the card supports the eight-star break and its star
	/// language is open. Otherwise it shows a notice for the first unmet condition.
	/// </summary>
	private void OnOpenStarLanguage()
	{
		if (this.currentCard == null)
		{
			return;
		}
		if (!this.currentCard.cardData.Star8Break)
		{
			GameMessage.ShowSystemNoticeEx("HeroUnOpen8Star", MessageWindowType.Text);
			return;
		}
		if (!this.currentCard.CheckOpenStarLanguage())
		{
			GameMessage.ShowSystemNoticeEx("StarLangOpenCondition", MessageWindowType.Text);
			return;
		}
		BaseWindowWrapper<MaxStarWindow>.instance.OpenWindow(this.currentCard);
	}

	private void OnClickBtnGuardian()
	{
		if (!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(UnlockType.Guardian))
		{
			return;
		}
		BaseWindowWrapper<GuardianSelectWindow>.instance.OnOpenSelectWindow(this.currentCard.sId);
	}

	/// <summary>
	/// Shows the rune slots. An empty slot (id 0) shows the rune needed for the current quality,
	/// and a filled slot shows the equipped rune. The method also sets the guide effects and
	/// chooses between the quality-up and preview buttons.
	/// </summary>
	private void RefreshRuneInfo()
	{
		this.runePanel.gameObject.SetActive(true);
		this.UpRedGo.SetActive(false);
		for (int i = 0; i < this.runeEquipList.Length; i++)
		{
			RuneEquipGroup runeEquipGroup = this.runeEquipList[i];
			int num = this.currentCard.equipRuneId[i];
			if (num == 0)
			{
				num = this.currentCard.cardData.GetNeedRuneId(this.currentCard.quality, i);
				runeEquipGroup.SetData(PluginSingleton<ItemMgr>.Instance.GetRuneInfo(num), this.currentCard, i + 1);
			}
			else
			{
				runeEquipGroup.SetEquipData(num, this.currentCard, i + 1);
			}
		}
		// A possible quality-up below max quality gets a guide circle, plus the NPC guide while
		// guide 2301 is unfinished. A red upgrade possible at max quality gets the circle and an
		// NPC guide shown once, remembered in local save.
		if (this.currentCard.IsCanQualityUp(false) && this.currentCard.quality != PluginSingleton<GeneralDefine>.Instance.MaxQuality)
		{
			UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", this.buttonQuality.gameObject, true);
			if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(2301))
			{
				BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide("NPC_133101");
			}
		}
		if (this.currentCard.IsCanRedUp() && this.currentCard.quality >= PluginSingleton<GeneralDefine>.Instance.MaxQuality)
		{
			UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", this.buttonQuality.gameObject, true);
			if (!LocalSave.GetBool("UpRedGuide"))
			{
				LocalSave.SetBool("UpRedGuide", true);
				BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide("NPC_134101");
			}
		}
		this.BeginRuneEffect();
		// The quality button and the preview button never show together: the preview shows only
		// when no upgrade is possible.
		this.buttonQuality.gameObject.SetActive(this.currentCard.IsCanQualityUp(false) || this.currentCard.IsCanRedUp());
		this.btnPreView.gameObject.SetActive(!this.currentCard.IsCanQualityUp(false) && !this.currentCard.IsCanRedUp());
		// The preview needs a rune list entry for the next quality. Example: quality 3 needs a
		// QualityUpRuneList count of 4 or more. Without that entry, the preview is emptied and the
		// card panel slides back into view.
		this.btnPreView.isEnabled = (this.currentCard.cardData.QualityUpRuneList.Count >= this.currentCard.quality + 1);
		if (!this.btnPreView.isEnabled)
		{
			this.lblNextRuneName.text = string.Empty;
			for (int j = 0; j < this.nextRuneList.Length; j++)
			{
				NextRuneItemGroup nextRuneItemGroup = this.nextRuneList[j];
				nextRuneItemGroup.parent.gameObject.SetActive(false);
			}
			this.ToggleCardView(true);
		}
		else
		{
			this.lblNextRuneName.text = PluginSingleton<GeneralDefine>.Instance.GetCardQualityColor(this.currentCard.quality + 1) + this.currentCard.cardData.GetName() + this.GetCardQualityName(this.currentCard.quality + 1);
			for (int k = 0; k < this.nextRuneList.Length; k++)
			{
				NextRuneItemGroup nextRuneItemGroup2 = this.nextRuneList[k];
				int runeId = this.currentCard.cardData.GetNeedRuneId(this.currentCard.quality + 1, k);
				nextRuneItemGroup2.SetData(new RewardStruct(PrizeType.PRIZE_RUNE, (long)runeId, 1), this.currentCard);
			}
		}
	}

	/// <summary>
	/// Starts the set-stone effect on each slot whose ball is on and stops it on the others. Only
	/// the first effect started keeps its sound and later ones are muted, so three filled slots
	/// play the sound once.
	/// </summary>
	private void BeginRuneEffect()
	{
		bool effectBegun = false;
		for (int i = 0; i < this.runeEquipList.Length; i++)
		{
			if (this.runeEquipList[i].tgeBall.value)
			{
				UIWidgetEffect uIWidgetEffect = UIWidgetEffect.BeginEffect(this, "UI_SetStone_1", this.runeEquipList[i].tgeBall.gameObject, true);
				if (effectBegun)
				{
					UnityEngine.AudioSource componentInChildrenFast = uIWidgetEffect.GetComponentInChildrenFast<UnityEngine.AudioSource>();
					if (componentInChildrenFast != null)
					{
						componentInChildrenFast.mute = true;
					}
				}
				effectBegun = true;
			}
			else
			{
				UIWidgetEffect.StopEffect(this.runeEquipList[i].tgeBall.gameObject);
			}
		}
	}

	/// <summary>
	/// Last step of the star-up animation. It ends the shading and flashes the star sprite at index
	/// starLevel - 1, which is the new star because the card already holds its new level. It then
	/// repaints and opens the success window. Durations come from general config, with the defaults
	/// given.
	/// </summary>
	private void OnStarLevelUpEffectMoveEnd()
	{
		UnityEngine.GameObject gameObject = BaseWindowWrapper<CardDetailWindow>.instance.cardAvatar.spriteAvatarStar[this.currentCard.starLevel - 1].gameObject;
		UIEffectControl.Instance.ShadeNGUI(false);
		float floatValue = RefGeneral.GetFloatValue("UpgradeStarEffect_FlashTime", 0.5f);
		UINormalEffect.BeginEffect(this, CardDetailWindow.UpgradeStarFireEffectName, gameObject, 0f, floatValue, true);
		this.RefreshUpgradeStarInfo();
		this.RefreshCardInfo();
		this.cardListView.RefreshListView();
		this.RefreshViewCard();
		BaseWindowWrapper<StarUpSuccessWindow>.instance.CardStarUpSuccess(this.currentCard);
	}

	/// <summary>
	/// Second step: plays the move effect from the screen to the new star's position, then calls
	/// OnStarLevelUpEffectMoveEnd.
	/// </summary>
	private void OnStarLevelUpCombineEffectEnd()
	{
		UnityEngine.Vector3 position = BaseWindowWrapper<CardDetailWindow>.instance.cardAvatar.spriteAvatarStar[this.currentCard.starLevel - 1].transform.position;
		SoundManager.instance.PlaySound(CardDetailWindow.UpgradeStarMoveEffectName, 0f);
		UIEffectControl.Instance.PlayMovingEffect(CardDetailWindow.UpgradeStarMoveEffectName, RefGeneral.GetFloatValue("UpgradeStarEffect_FlyTime", 0.4f), new EventDelegate.Callback(this.OnStarLevelUpEffectMoveEnd), position, true, false);
	}

	/// <summary>
	/// First step: snaps the card panel into view, shades the screen, and plays the combine effect
	/// over the whole window in front of other content. The effect runs for the configured time
	/// (2.2 seconds by default), and its end starts the fly step.
	/// </summary>
	private void OnStarLevelUp(c2g.S_CardStarLevelUp.data _data)
	{
		if (_data.result == core.ProtoEnum.StarLevelUpResult.RESULT_SUCCEED)
		{
			this.ToggleCardView(false);
			float floatValue = RefGeneral.GetFloatValue("UpgradeStarEffect_TransTime", 2.2f);
			UIEffectControl.Instance.ShadeNGUI(true);
			UINormalEffect uINormalEffect = UINormalEffect.BeginEffect(this, CardDetailWindow.UpgradeStarCombineEffectName, this.uiPrefab, 0f, floatValue, true);
			uINormalEffect.ForceBringToFront(9);
			EventDelegate.Add(uINormalEffect.OnFinished, new EventDelegate.Callback(this.OnStarLevelUpCombineEffectEnd));
		}
	}

	/// <summary>
	/// Shades the screen and plays a three-second effect on the quality button. The rune slots
	/// repaint at once, and the success window opens when the effect ends.
	/// </summary>
	private void OnCardQualityLevelUp(c2g.S_CardQualityUpWithRune.data _data)
	{
		if (_data.result == core.ProtoEnum.QualityUpResult.RESULT_SUCCEED)
		{
			UIEffectControl.Instance.ShadeNGUI(true);
			UIWidgetEffect.StopEffect(this.buttonQuality.gameObject);
			UINormalEffect uINormalEffect = UINormalEffect.BeginEffect(this, "UI_SetStone_2", this.buttonQuality.gameObject, 0f, 3f, true);
			this.RefreshRuneInfo();
			EventDelegate.Add(uINormalEffect.OnFinished, new EventDelegate.Callback(this.OpenQualityUpSuccessWindow));
		}
	}

	/// <summary>
	/// Runs after the quality effect. It removes the shading, repaints the skills, and redraws and
	/// reselects the card in the list. It then opens the success window and hands it the card; the
	/// window is opened before SetData is called.
	/// </summary>
	private void OpenQualityUpSuccessWindow()
	{
		UIEffectControl.Instance.ShadeNGUI(false);
		this.RefreshSkillInfo();
		this.cardListView.RefreshCardView(this.currentCard);
		this.cardListView.ClickItem(this.currentCard);
		BaseWindowWrapper<QualityUpSuccessWindow>.Open();
		BaseWindowWrapper<QualityUpSuccessWindow>.instance.SetData(this.currentCard);
	}

	/// <summary>
	/// Does nothing for red stage 0. Otherwise it shows the red panel instead of the runes, stops
	/// the rune guide effects, and fills the stage name, level toggles, attributes and red skill.
	/// </summary>
	private void RefreshUpRedInterface()
	{
		if (this.currentCard.redStage == 0)
		{
			return;
		}
		// redStage is non-zero here, so these two lines always hide the runes and show the red
		// panel.
		this.runePanel.gameObject.SetActive(this.currentCard.redStage == 0);
		this.UpRedGo.SetActive(this.currentCard.redStage != 0);
		UIWidgetEffect.StopEffect(this.buttonQuality.gameObject);
		for (int i = 0; i < this.runeEquipList.Length; i++)
		{
			UIWidgetEffect.StopEffect(this.runeEquipList[i].tgeBall.gameObject);
		}
		this.curRedStageLbl.text = RefRedUpGrade.GetStageName(this.currentCard.redStage);
		// Level toggles show redLevel as a count: redLevel 3 turns on the first three of five.
		for (int j = 0; j < 5; j++)
		{
			this.tgeLevelList[j].value = (this.currentCard.redLevel > j);
		}
		// Awakened cards use ConnectionID for red-upgrade data and other cards use their own ID;
		// OnClickRedSkill makes the same choice.
		int id = this.currentCard.cardData.IsAwaken ? this.currentCard.cardData.ConnectionID : this.currentCard.cardData.ID;
		System.Collections.Generic.Dictionary<BuffType, AttrInfo> upRedTotalAttr = this.currentCard.GetUpRedTotalAttr(id, this.currentCard.redStage, this.currentCard.redLevel);
		int num = 0;
		// All eight labels are cleared before filling, so a card with fewer attributes shows no
		// stale text. The attribute dictionary is expected to hold at most eight entries, one per
		// label, and fills them in its enumeration order.
		for (int k = 0; k < 8; k++)
		{
			this.redUpAttrList[k].text = string.Empty;
		}
		foreach (AttrInfo current in upRedTotalAttr.Values)
		{
			this.redUpAttrList[num].text = current.GetDesc();
			num++;
		}
		this.noAttr.SetActive(upRedTotalAttr.Count == 0);
		RefRedHeroSkill @ref = RefRedHeroSkill.GetRef(id);
		RefIcon.SetSprite(this.redSkillIcon, @ref.Icon);
		this.redSkillName.text = @ref.GetSkillDesc();
		// A skill stage counts as reached when redStage exceeds its activation value, and at max
		// red level the third toggle is forced on. Example: activation values 2, 5 and 9 with
		// redStage 6 turn on the first two.
		for (int l = 0; l < 3; l++)
		{
			this.tgeSkillList[l].value = (this.currentCard.redStage > @ref.Activation[l]);
		}
		if (this.currentCard.IsRedUpMax())
		{
			this.tgeSkillList[2].value = true;
		}
		this.upRedBtn.isEnabled = !this.currentCard.IsRedUpMax();
		this.upRedIcon.gameObject.SetActive(this.currentCard.IsCanRedUpGrade(false));
	}

	private void OnClickRedSkill()
	{
		int cardId = this.currentCard.cardData.IsAwaken ? this.currentCard.cardData.ConnectionID : this.currentCard.cardData.ID;
		BaseWindowWrapper<CardRedSkillWindow>.instance.OpenSkillInfoWnd(cardId, this.currentCard.redStage, this.currentCard.redLevel);
	}

	/// <summary>
	/// Binds the skill tab and adds press/release triggers to the active and combo skill icons, so
	/// their tooltips show only while held.
	/// </summary>
	protected void InitSkillTab(UnityEngine.GameObject _parent)
	{
		this.activeIcon = _parent.GetChildControl<UISprite>("ActiveSkill/Spt_Skill");
		this.btnActiveSkill = NGUITools.AddMissingComponent<UIEventTrigger>(_parent.GetChildControl<UnityEngine.Transform>("ActiveSkill").gameObject);
		this.activeName = _parent.GetChildControl<UILabelEx>("ActiveSkill/Lbl_SkillName");
		this.leaderDesc = _parent.GetChildControl<UILabelEx>("Tge_SkillLeder/Lbl_Content");
		this.complexParent = _parent.GetChildControl<UnityEngine.Transform>("ComboSkill").gameObject;
		this.complexIcon = _parent.GetChildControl<UISprite>("ComboSkill/Spt_Skill");
		this.complexName = _parent.GetChildControl<UILabelEx>("ComboSkill/Lbl_SkillName");
		this.btnComplexSkill = NGUITools.AddMissingComponent<UIEventTrigger>(_parent.GetChildControl<UnityEngine.Transform>("ComboSkill").gameObject);
		for (int i = 0; i < this.skillList.Length; i++)
		{
			if (this.skillList[i] == null)
			{
				this.skillList[i] = new CardDetailWindow.UIToggleSkillGroup();
			}
			this.skillList[i].InitGroup(_parent.GetChildControl<UnityEngine.Transform>("Tge_Skill" + i).gameObject);
		}
		this.skillSelect = _parent.GetChildControl<UnityEngine.Transform>("Spt_Select").gameObject;
		this.upgradeSkill = _parent.GetChildControl<UIButton>("Container_Skill/Btn_Upgrade");
		EventDelegate.Set(this.upgradeSkill.onClick, new EventDelegate.Callback(this.UpgradeSkill));
		this.upgradeSpend = _parent.GetChildControl<UILabelEx>("Container_Skill/Btn_Upgrade/Lbl_Gold");
		this.skillName = _parent.GetChildControl<UILabelEx>("Container_Skill/Lbl_SkillName");
		this.skillLevel = _parent.GetChildControl<UILabelEx>("Container_Skill/Lbl_SkillLevel");
		this.skillIntro = _parent.GetChildControl<UILabelEx>("Container_Skill/Lbl_SkillInfo");
		this.currentDesc = _parent.GetChildControl<UILabelEx>("Container_Skill/Lbl_SkillCurrentEffect");
		this.skillPoint = _parent.GetChildControl<UILabelEx>("Container_Skill/Lbl_SkillPoint");
		EventDelegate.Set(this.btnActiveSkill.onPress, new EventDelegate.Callback(this.OnPressActiveSkill));
		EventDelegate.Set(this.btnActiveSkill.onRelease, new EventDelegate.Callback(this.OnReleaseActiveSkill));
		EventDelegate.Set(this.btnComplexSkill.onPress, new EventDelegate.Callback(this.OnPressComplexSkill));
		EventDelegate.Set(this.btnComplexSkill.onRelease, new EventDelegate.Callback(this.OnReleaseComplexSkill));
	}

	private void OnPressActiveSkill()
	{
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.ActiveSkillID);
		if (refSkillInfo == null)
		{
			return;
		}
		Singleton<ItemToolTips>.Instance.ShowItemTips(this.btnActiveSkill.gameObject, UIWidget.Pivot.Bottom, refSkillInfo.IconId, refSkillInfo.GetSkillName(), GameMessage.GetLang("RageCost") + ": " + refSkillInfo.RageCost.ToString(), refSkillInfo.GetSkillIntroduce(this.currentCard.activeSkillLv));
	}

	private void OnReleaseActiveSkill()
	{
		Singleton<ItemToolTips>.Instance.HideToolTips();
	}

	/// <summary>
	/// The combo skill comes from the card itself when it is major, or else from the first
	/// convergence hero. With no such card, or a skill id of 0, nothing is shown. A major card
	/// shows the intro at its active-skill level, other cards at level 1, followed by the
	/// convergence description.
	/// </summary>
	private void OnPressComplexSkill()
	{
		int num = 0;
		RefCard refCard = null;
		if (this.currentCard.cardData.major)
		{
			refCard = this.currentCard.cardData;
		}
		else if (this.currentCard.cardData.ConvergenceHeroID.Count > 0)
		{
			refCard = RefCard.GetCardData(this.currentCard.cardData.ConvergenceHeroID[0]);
		}
		if (refCard != null)
		{
			num = refCard.GetConvergenceSkillID();
		}
		if (num == 0)
		{
			return;
		}
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(num);
		if (refSkillInfo == null)
		{
			return;
		}
		Singleton<ItemToolTips>.Instance.ShowItemTips(this.btnComplexSkill.gameObject, UIWidget.Pivot.Bottom, refSkillInfo.IconId, refSkillInfo.GetSkillName(), GameMessage.GetLang("RageCost") + ":" + refSkillInfo.RageCost.ToString(), refSkillInfo.GetSkillIntroduce((!this.currentCard.cardData.major) ? 1 : this.currentCard.activeSkillLv) + this.currentCard.cardData.GetConvergenceSkillDesc());
	}

	private void OnReleaseComplexSkill()
	{
		Singleton<ItemToolTips>.Instance.HideToolTips();
	}

	/// <summary>
	/// Repaints the active, leader and combo skill views. It then repaints each passive slot, up to
	/// the smaller of four and the card's passive skill count.
	/// </summary>
	protected void RefreshSkillInfo()
	{
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.ActiveSkillID);
		if (refSkillInfo != null)
		{
			RefIcon.SetSprite(this.activeIcon, refSkillInfo.IconId);
			this.activeName.text = refSkillInfo.GetSkillName();
		}
		refSkillInfo = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.LeaderSkillID);
		if (refSkillInfo != null)
		{
			this.leaderDesc.text = refSkillInfo.GetSkillDesc(this.currentCard.leaderSkillLv);
		}
		// The combo section shows only when the card lists convergence heroes.
		this.complexParent.gameObject.SetActive(this.currentCard.cardData.ConvergenceHeroID.Count > 0);
		int num = 0;
		RefCard refCard = null;
		if (this.currentCard.cardData.major)
		{
			refCard = this.currentCard.cardData;
		}
		else if (this.currentCard.cardData.ConvergenceHeroID.Count > 0)
		{
			refCard = RefCard.GetCardData(this.currentCard.cardData.ConvergenceHeroID[0]);
		}
		if (refCard != null)
		{
			num = refCard.GetConvergenceSkillID();
		}
		if (num != 0)
		{
			refSkillInfo = RefSkillInfo.GetRefSkillInfo(num);
			if (refSkillInfo != null)
			{
				RefIcon.SetSprite(this.complexIcon, refSkillInfo.IconId);
				this.complexName.text = refSkillInfo.GetSkillName();
			}
		}
		else
		{
			RefIcon.SetSprite(this.complexIcon, string.Empty);
			this.complexName.text = string.Empty;
		}
		int passiveSkillCount = this.currentCard.GetPassiveSkillCount();
		for (int i = 0; i < this.skillList.Length; i++)
		{
			if (i >= this.currentCard.cardData.PassiveSkillID.Count)
			{
				break;
			}
			refSkillInfo = RefSkillInfo.GetRefSkillInfo(this.currentCard.cardData.PassiveSkillID[i]);
			if (refSkillInfo != null)
			{
				int baseSkillLevel = this.currentCard.GetBaseSkillLevel(i);
				int breakSkillAddition = this.currentCard.GetBreakSkillAddition(i);
				// Each slot gets a state. A slot at or beyond the unlocked count is Lock.
				// Otherwise it is CanLevelUp when the base level plus the slot's start level is
				// below the card level, and CanNotLevelUp if not. Example: base 10, start 5 and
				// card level 20 give 15 < 20, so the slot is CanLevelUp.
				if (i >= passiveSkillCount)
				{
					this.skillList[i].SetSkillGroupValue(refSkillInfo, CardDetailWindow.SkillState.Lock, i, baseSkillLevel, breakSkillAddition);
				}
				else if (baseSkillLevel + CardInfo.skillStartLevel[i] < this.currentCard.level)
				{
					this.skillList[i].SetSkillGroupValue(refSkillInfo, CardDetailWindow.SkillState.CanLevelUp, i, baseSkillLevel, breakSkillAddition);
				}
				else
				{
					this.skillList[i].SetSkillGroupValue(refSkillInfo, CardDetailWindow.SkillState.CanNotLevelUp, i, baseSkillLevel, breakSkillAddition);
				}
			}
		}
		// Replays the click of the slot being viewed, which calls ViewSkillDetail and refreshes
		// the detail panel with the new data.
		EventDelegate.Execute(this.skillList[this.viewSkillIndex].groupButton.onClick);
	}

	/// <summary>
	/// Uses one of three forms: at or above the maximum, only the count; at zero, only the time to
	/// the next point; otherwise the count and the timer. The timer is the number of seconds from
	/// VersionMgr.Now to the next refresh. Returns without change when the refresh info is missing.
	/// </summary>
	private void RefreshSkillPointTip()
	{
		if (PluginSingleton<DailyRefreshValueMgr>.Instance.skillPointRecoverRefreshInfo == null)
		{
			return;
		}
		int skillPoint = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.skillPoint;
		System.DateTime nextRefreshTimeRemain = PluginSingleton<DailyRefreshValueMgr>.Instance.skillPointRecoverRefreshInfo.nextRefreshTimeRemain;
		string countText = string.Format(GameMessage.GetDesc("LeftTalentPoint", skillPoint, PluralUnit.Chinese, false), new object[0]);
		string timerText = string.Format("({0})", TimeUtil.SecondsToTime_Twe(nextRefreshTimeRemain.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds));
		if (skillPoint >= PluginSingleton<DailyRefreshValueMgr>.Instance.Max_Skill_Point)
		{
			this.skillPoint.text = countText;
		}
		else if (skillPoint == 0)
		{
			this.skillPoint.text = string.Format("{0}{1}", GameMessage.GetLang("GetOneSkillPoint"), " " + timerText);
			// ruUIChange only changes the spacing between the text and the timer.
			if (PluginSingleton<VersionMgr>.Instance.ruUIChange)
			{
				this.skillPoint.text = string.Format("{0} {1}", GameMessage.GetLang("GetOneSkillPoint"), timerText);
			}
		}
		else
		{
			this.skillPoint.text = string.Format("{0} {1}", countText + " ", timerText);
		}
	}

	/// <summary>
	/// Moves the selection marker to the slot and fills name, level, intro and effect at the
	/// skill's real level. The cost shown is computed from the base level.
	/// </summary>
	protected void ViewSkillDetail(RefSkillInfo _skill, int _index, CardDetailWindow.SkillState _state)
	{
		this.viewSkillIndex = _index;
		int skillRealLevel = this.currentCard.GetSkillRealLevel(_index);
		this.skillSelect.transform.position = this.skillList[_index].parent.transform.position;
		this.upgradeSpend.text = _skill.GetUpgradeCost(this.currentCard.GetBaseSkillLevel(_index)).ToString();
		this.skillName.text = _skill.GetSkillName();
		this.skillLevel.text = "Lv." + skillRealLevel;
		this.skillIntro.text = _skill.GetSkillIntroduce(skillRealLevel);
		this.currentDesc.text = _skill.GetSkillDesc(skillRealLevel);
		this.RefreshSkillFlag();
		this.RefreshSkillPointTip();
		this.RefreshUpgradeSpendTextColor();
		UIWidgetEffect.StopEffect(this.upgradeSkill.gameObject);
		if (_state == CardDetailWindow.SkillState.Lock)
		{
			this.upgradeSkill.gameObject.SetActive(false);
		}
		else
		{
			this.upgradeSkill.gameObject.SetActive(true);
		}
		// The upgrade button is enabled only while the skill's limit level is below the card
		// level; a locked skill hides the button altogether.
		if (this.currentCard.GetSkillLimitLevel(_index) < this.currentCard.level)
		{
			this.upgradeSkill.isEnabled = true;
		}
		else
		{
			this.upgradeSkill.isEnabled = false;
		}
	}

	/// <summary>
	/// Reads the cost back from the label. Empty text is skipped, and unparsable text is logged and
	/// leaves the colour unchanged. Red means the player cannot afford the cost and white that they
	/// can. Runs again on each currency change.
	/// </summary>
	public void RefreshUpgradeSpendTextColor()
	{
		if (string.IsNullOrEmpty(this.upgradeSpend.text))
		{
			return;
		}
		int num = 0;
		try
		{
			num = int.Parse(this.upgradeSpend.text);
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex.ToString());
			return;
		}
		if (!ItemMgr.CheckItemCount(PrizeType.Gold, num, 0, false, 0))
		{
			((UIWidget)this.upgradeSpend).color = UnityEngine.Color.red;
		}
		else
		{
			((UIWidget)this.upgradeSpend).color = UnityEngine.Color.white;
		}
	}

	/// <summary>
	/// While guide 2301 is unfinished and a passive skill can rise, the Skill tab toggle gets a
	/// guide circle, unless that tab is open. When the Skill tab is open and a skill can rise, the
	/// skill list is told to scroll to the start and mark that skill's slot, and the circle is
	/// stopped.
	/// </summary>
	public void CheckGuideSkill()
	{
		int num = this.currentCard.SkillCanUpIndex();
		if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(2301) && num != -1 && this.togViewType != CardDetailType.Skill)
		{
			UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", this.toggleList[CardDetailType.Skill].parent, true);
		}
		else
		{
			if (this.togViewType == CardDetailType.Skill && num != -1)
			{
				WinMsg.SendMsg(WinMsgType.MoveToIndex_SkillList, new object[]
				{
					0
				});
				WinMsg.SendMsg(WinMsgType.ToggleFinishWhenInit_SkillList, new object[]
				{
					this.skillList[num].parent
				});
			}
			UIWidgetEffect.StopEffect(this.toggleList[CardDetailType.Skill].parent);
		}
	}

	/// <summary>
	/// The broadcast's first argument is the guide id, expected to be an int. Only 2301 starts the
	/// circle on the upgrade button.
	/// </summary>
	private void OnGuideUpgradeSkill(params object[] _objs)
	{
		int num = (int)_objs[0];
		if (num == 2301)
		{
			UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", this.upgradeSkill.gameObject, true);
		}
	}

	/// <summary>
	/// Checks skill points, then the skill's limit level against the card level, then gold for the
	/// cost at the real level, stopping at the first failure. The request uses a 1-based slot
	/// number (index + 1). The button stays disabled until a later ViewSkillDetail sets it again.
	/// </summary>
	private void UpgradeSkill()
	{
		if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.SkillPoint, PluginSingleton<GeneralDefine>.Instance.UpgradeSkillSPCost, true))
		{
			return;
		}
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo((int)this.skillList[this.viewSkillIndex].sid);
		int skillLimitLevel = this.currentCard.GetSkillLimitLevel(this.viewSkillIndex);
		if (skillLimitLevel >= this.currentCard.level)
		{
			GameMessage.ShowSystemNoticeEx("PassiveSkillMaxLev", MessageWindowType.Text);
			return;
		}
		if (!ItemMgr.CheckItemCount(PrizeType.Gold, refSkillInfo.GetUpgradeCost(this.currentCard.GetSkillRealLevel(this.viewSkillIndex)), 0, true, 0))
		{
			return;
		}
		PluginSingleton<CardListMgr>.Instance.Send_UpgradePassiveSkill(this.currentCard.sId, this.viewSkillIndex + 1);
		this.upgradeSkill.isEnabled = false;
	}

	/// <summary>
	/// On success, plays the upgrade effect on the viewed slot, repaints the skills and shows a
	/// notice. Failures are silent.
	/// </summary>
	private void OnUpgradePassiveSkill(c2g.S_UpgradeCardPassiveSkillLvl.data _data)
	{
		if (_data.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			UINormalEffect.BeginEffect(this, "UI_geniuslvup", this.skillList[this.viewSkillIndex].parent, 0f, 3f, true);
			this.RefreshSkillInfo();
			GameMessage.ShowSystemNoticeEx("PassiveSkillUpgradeSucceed", MessageWindowType.Text);
		}
	}

	/// <summary>
	/// Binds the panel slide tweens and the card zoom tweens. Tapping the zoom button toggles the
	/// zoom, while tapping the shade only reverses it.
	/// </summary>
	protected void InitToggleTab()
	{
		this.tweenCard = this.uiPrefab.GetChildControl<TweenPosition>("CardViewPanel");
		this.cardAvatar = new ViewCardGroup();
		this.cardAvatar.InitGroup(this.uiPrefab.GetChildControl<UnityEngine.Transform>("CardViewPanel/CardPreview").gameObject);
		this.cardViewPanel = this.uiPrefab.GetChildControl<UIPanel>("CardViewPanel");
		this.scaleCard = this.uiPrefab.GetChildControl<UIButton>("CardViewPanel/CardPreview/Btn_ScaleCard");
		this.moveTween = this.uiPrefab.GetChildControl<TweenPosition>("CardViewPanel/CardPreview");
		this.scaleTween = this.uiPrefab.GetChildControl<TweenScale>("CardViewPanel/CardPreview");
		this.rotateTween = this.uiPrefab.GetChildControl<TweenEuler>("CardViewPanel/CardPreview");
		this.shadeTween = this.uiPrefab.GetChildControl<TweenAlpha>("CardViewPanel/Spt_Shade");
		// The event trigger on the shade lets a tap anywhere on it close the zoom.
		this.shadeEvent = NGUITools.AddMissingComponent<UIEventTrigger>(this.shadeTween);
		EventDelegate.Set(this.scaleCard.onClick, new EventDelegate.Callback(this.ToggleScaleCardView));
		EventDelegate.Set(this.shadeEvent.onClick, new EventDelegate.Callback(this.ReserveScaleCardView));
		this.tweenFate = this.uiPrefab.GetChildControl<TweenPosition>("Container_Fate");
		this.tweenRune = this.uiPrefab.GetChildControl<TweenPosition>("Container_RuneView");
	}

	protected void RefreshViewCard()
	{
		this.cardAvatar.SetCardGroupValue(this.currentCard, this);
	}

	protected void ClearCardView()
	{
		this.cardAvatar.SetCardGroupValue(null, this);
	}

	/// <summary>
	/// Plays the card panel forward and the other two back. Without smoothing, the factors jump to
	/// their end points so the switch is instant. ToggleFateView and ToggleRuneView follow the same
	/// pattern for their own panels.
	/// </summary>
	private void ToggleCardView(bool _smooth)
	{
		this.tweenCard.PlayForward();
		this.tweenFate.PlayReverse();
		this.tweenRune.PlayReverse();
		if (!_smooth)
		{
			this.tweenCard.tweenFactor = 1f;
			this.tweenFate.tweenFactor = 0f;
			this.tweenRune.tweenFactor = 0f;
		}
	}

	private void ToggleFateView(bool _smooth)
	{
		this.tweenCard.PlayReverse();
		this.tweenFate.PlayForward();
		this.tweenRune.PlayReverse();
		if (!_smooth)
		{
			this.tweenCard.tweenFactor = 0f;
			this.tweenFate.tweenFactor = 1f;
			this.tweenRune.tweenFactor = 0f;
		}
	}

	private void ToggleRuneView(bool _smooth)
	{
		this.tweenRune.PlayForward();
		this.tweenCard.PlayReverse();
		this.tweenFate.PlayReverse();
		if (!_smooth)
		{
			this.tweenRune.tweenFactor = 1f;
			this.tweenFate.tweenFactor = 0f;
			this.tweenCard.tweenFactor = 0f;
		}
	}

	private void ForwardScaleCardView()
	{
		this.moveTween.PlayForward();
		this.scaleTween.PlayForward();
		this.shadeTween.PlayForward();
		this.rotateTween.PlayForward();
	}

	private void ReserveScaleCardView()
	{
		this.moveTween.PlayReverse();
		this.scaleTween.PlayReverse();
		this.shadeTween.PlayReverse();
		this.rotateTween.PlayReverse();
	}

	/// <summary>
	/// Toggle flips each tween's direction, so the four stay in step as long as they are always
	/// driven together.
	/// </summary>
	private void ToggleScaleCardView()
	{
		this.moveTween.Toggle();
		this.scaleTween.Toggle();
		this.shadeTween.Toggle();
		this.rotateTween.Toggle();
	}

	/// <summary>
	/// One tab of the window. Its toggle shows or hides controlView and, when turned on, makes its
	/// type current and repaints. It reaches the window through the BaseWindowWrapper instance.
	/// </summary>
	public class DetailToggle : UIGroup
	{
		public UIToggle toggle;

		public UIButton button;

		public UILabelEx content1;

		public UILabelEx content2;

		public CardDetailType toggleType;

		public UnityEngine.GameObject controlView;

		public DetailToggle()
		{
		}

		public void InitGroup(UnityEngine.GameObject _parent, CardDetailType _type, UnityEngine.GameObject _controlView)
		{
			base.InitGroup(_parent);
			this.toggle = _parent.GetComponent<UIToggle>();
			this.button = _parent.GetComponent<UIButton>();
			this.content1 = _parent.GetChildControl<UILabelEx>("Lbl_Content");
			this.content2 = _parent.GetChildControl<UILabelEx>("Checkmark1/Lbl_NewName");
			this.toggleType = _type;
			EventDelegate.Add(this.toggle.onChange, new EventDelegate.Callback(this.ChangeTab));
			this.controlView = _controlView;
		}

		/// <summary>
		/// The labels get the key $Win_CardDetail_ plus the tab name, for example
		/// $Win_CardDetail_Skill. The Awake tab of an awakened card uses the Understand key
		/// instead.
		/// </summary>
		public void Refresh()
		{
			if (this.toggleType == CardDetailType.Awake && BaseWindowWrapper<CardDetailWindow>.instance.currentCard.cardData.IsAwaken)
			{
				string text = "$Win_CardDetail_Understand";
				this.content2.text = text;
				this.content1.text = text;
			}
			else
			{
				string text = "$Win_CardDetail_" + this.toggleType.ToString();
				this.content2.text = text;
				this.content1.text = text;
			}
		}

		/// <summary>
		/// Selecting any tab other than Skill resets the skill slot index, and selecting any tab
		/// other than Awake resets the break index. Those views therefore reopen at their first
		/// entry.
		/// </summary>
		public void ChangeTab()
		{
			this.controlView.SetActive(this.toggle.value);
			if (this.toggle.value)
			{
				if (this.toggleType != CardDetailType.Skill)
				{
					BaseWindowWrapper<CardDetailWindow>.instance.viewSkillIndex = 0;
				}
				if (this.toggleType != CardDetailType.Awake)
				{
					BaseWindowWrapper<CardDetailWindow>.instance.viewBreakIndex = 0;
				}
				BaseWindowWrapper<CardDetailWindow>.instance.togViewType = this.toggleType;
				BaseWindowWrapper<CardDetailWindow>.instance.RefreshWnd_IgnoreModel();
			}
		}
	}

	/// <summary>
	/// Element icon that shows a tooltip with the element's icon, name and description while it is
	/// pressed. The sprite stays empty until SetGroupValue sets a type.
	/// </summary>
	public class ElementEffect
	{
		private UISprite elementSprite;

		private UIEventTrigger elementTrigger;

		private ElementType elementType;

		public ElementEffect(UnityEngine.GameObject _parent)
		{
			this.elementSprite = _parent.GetComponent<UISprite>();
			this.elementTrigger = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
			EventDelegate.Set(this.elementTrigger.onPress, new EventDelegate.Callback(this.PressElementEffect));
			EventDelegate.Set(this.elementTrigger.onRelease, new EventDelegate.Callback(Singleton<ItemToolTips>.Instance.HideToolTips));
			RefIcon.SetSprite(this.elementSprite, string.Empty);
		}

		private void PressElementEffect()
		{
			if (BaseWindowWrapper<CardDetailWindow>.instance.currentCard != null)
			{
				Singleton<ItemToolTips>.Instance.ShowItemTips(this.elementTrigger.gameObject, UIWidget.Pivot.Top, PluginSingleton<GeneralDefine>.Instance.GetElementIcon(this.elementType), GameMessage.GetLang(this.elementType.ToString()), string.Empty, PluginSingleton<GeneralDefine>.Instance.GetElementDesc(this.elementType));
			}
		}

		/// <summary>
		/// Stores the type for the tooltip and shows that element's icon.
		/// </summary>
		public void SetGroupValue(ElementType _type)
		{
			this.elementType = _type;
			RefIcon.SetSprite(this.elementSprite, PluginSingleton<GeneralDefine>.Instance.GetElementIcon(this.elementType));
		}
	}

	/// <summary>
	/// One passive skill slot with name, icon, level text and lock state. Its click opens the slot
	/// in the window's detail panel.
	/// </summary>
	public class UIToggleSkillGroup : UIGroup
	{
		public UILabelEx skillName;

		public UISprite skillIcon;

		public UILabelEx skillLevel;

		public UnityEngine.GameObject skillLock;

		public UILabelEx evolveTip;

		public UIToggleSkillGroup()
		{
		}

		public override void InitGroup(UnityEngine.GameObject _parent)
		{
			base.InitGroup(_parent);
			// The slot's click comes from an event trigger added to the slot root;
			// SetSkillGroupValue binds the handler.
			this.groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
			this.skillName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
			this.skillIcon = _parent.GetChildControl<UISprite>("Spt_Skill");
			this.skillLevel = _parent.GetChildControl<UILabelEx>("Lbl_Level");
			this.skillLock = _parent.GetChildControl<UnityEngine.Transform>("Spt_Lock").gameObject;
			this.evolveTip = _parent.GetChildControl<UILabelEx>("Lbl_UpdateTip");
		}

		/// <summary>
		/// Stores the skill id in sid; a null skill gives 0 and clears the slot. The level text is
		/// the base level plus a green +N when the addition is positive, for example base 12 with
		/// addition 3. A locked slot hides its level and shows the unlock condition. Every state
		/// binds the same click, which passes the captured skill, index and state to
		/// ViewSkillDetail.
		/// </summary>
		public void SetSkillGroupValue(RefSkillInfo _skill, CardDetailWindow.SkillState _state, int _index, int _baseSkillLv, int _skillAddition)
		{
			this.sid = ((_skill != null) ? _skill.SkillId : 0);
			if (_skill == null)
			{
				this.ClearGroup();
				return;
			}
			this.evolveTip.text = string.Empty;
			this.skillName.text = _skill.GetSkillName();
			RefIcon.SetSprite(this.skillIcon, _skill.IconId);
			this.skillLock.SetActive(_state == CardDetailWindow.SkillState.Lock);
			this.skillLevel.text = _baseSkillLv.ToString() + ((_skillAddition <= 0) ? string.Empty : string.Format("{0}+{1}[-]", PluginSingleton<GeneralDefine>.Instance.GreenColor, _skillAddition));
			switch (_state)
			{
			case CardDetailWindow.SkillState.Lock:
				this.skillLevel.text = string.Empty;
				this.evolveTip.text = this.GetSkillUnLockDesc(_index);
				EventDelegate.Set(this.groupButton.onClick, delegate()
				{
					BaseWindowWrapper<CardDetailWindow>.instance.ViewSkillDetail(_skill, _index, _state);
				});
				break;
			case CardDetailWindow.SkillState.CanLevelUp:
				EventDelegate.Set(this.groupButton.onClick, delegate()
				{
					BaseWindowWrapper<CardDetailWindow>.instance.ViewSkillDetail(_skill, _index, _state);
				});
				break;
			case CardDetailWindow.SkillState.CanNotLevelUp:
				EventDelegate.Set(this.groupButton.onClick, delegate()
				{
					BaseWindowWrapper<CardDetailWindow>.instance.ViewSkillDetail(_skill, _index, _state);
				});
				break;
			case CardDetailWindow.SkillState.AlreadyMaxLevel:
				EventDelegate.Set(this.groupButton.onClick, delegate()
				{
					BaseWindowWrapper<CardDetailWindow>.instance.ViewSkillDetail(_skill, _index, _state);
				});
				break;
			}
		}

		/// <summary>
		/// Slots 0 to 3 unlock at Green, Blue, Purple and Orange quality, coloured with quality
		/// colour index + 2. Any other index gets empty text.
		/// </summary>
		private string GetSkillUnLockDesc(int index)
		{
			string result = string.Empty;
			switch (index)
			{
			case 0:
				result = string.Format(GameMessage.GetLang("QualityUnLock"), PluginSingleton<GeneralDefine>.Instance.GetQualityColorString(index + 2) + GameMessage.GetLang("Green") + "[-]");
				break;
			case 1:
				result = string.Format(GameMessage.GetLang("QualityUnLock"), PluginSingleton<GeneralDefine>.Instance.GetQualityColorString(index + 2) + GameMessage.GetLang("Blue") + "[-]");
				break;
			case 2:
				result = string.Format(GameMessage.GetLang("QualityUnLock"), PluginSingleton<GeneralDefine>.Instance.GetQualityColorString(index + 2) + GameMessage.GetLang("Purple") + "[-]");
				break;
			case 3:
				result = string.Format(GameMessage.GetLang("QualityUnLock"), PluginSingleton<GeneralDefine>.Instance.GetQualityColorString(index + 2) + GameMessage.GetLang("Orange") + "[-]");
				break;
			}
			return result;
		}
	}

	public enum SkillState
	{
		Lock,
		CanLevelUp,
		CanNotLevelUp,
		AlreadyMaxLevel
	}
}
