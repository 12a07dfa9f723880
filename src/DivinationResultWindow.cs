/*
 * Shows the cards from a draw one at a time and then offers to confirm, draw again or share. A
 * successful DRAW_CMD_DRAW_RANDOM_CARD_S response leads to PlayEffect, which clears the old cards
 * and plays an intro movie. When the movie ends, OnGetCards starts; each call reveals the card at
 * index cardResult.Count, and a tween or effect callback calls it again for the next card. In a
 * ten-card draw, a high-quality card pauses the chain on the rare panel, and the chain resumes
 * through CloseRareView. LotteryMgr supplies the draw mode, the results and the cost data; the
 * ItemsChanged message keeps the repeat-cost label up to date.
 */
using UnityEngine;
using System.Collections;
using core;
using c2g;
using core.ProtoEnum;
using CrystalNetClient;
using System;
using System.Collections.Generic;

/// <summary>
/// A window that reveals drawn cards, either one card in the centre or up to ten cards laid out in
/// a grid, and closes the chain by showing the action buttons.
/// </summary>
public class DivinationResultWindow : BaseWindowWrapper<DivinationResultWindow>
{
    UIPanel rarePanel;
    UIEventTrigger buttonReturn;
    /// <summary>
    /// Views already revealed for the current draw; its Count is also the index of the next card in
    /// drawCardResult, so the list must only grow by one per OnGetCards call.
    /// </summary>
    List<ViewGroup> cardResult = new List<ViewGroup>();
    /// <summary>
    /// RealTime deadline after which CutDownTime closes the rare panel; set to six seconds ahead on
    /// open and reset to three seconds ahead on each click of the rare card.
    /// </summary>
    float viewRareTime;
    GameObject extraTipsOne;
    GameObject extraTipsTen;
    GameObject luckyTipsOne;
    GameObject luckyTipsTen;
    GameObject rebateTips;
    UIButton buttonConfirm;
    UIButton buttonAgain;
    UILabelEx againSpend;
    UISprite costIcon;
    Transform cardsGrid;
    UIPanel cardsPanel;
    GameObject tipsSpecial;
    float cellWidth;
    float cellHeight;
    int maxPerLine;
    Vector2 offset;
    /// <summary>
    /// The enlarged copy of a rare card shown on rarePanel during a ten-card draw; it is separate
    /// from the grid copy stored in cardResult.
    /// </summary>
    ViewGroup cardView;
    UIButton btShareTen;
    UIButton btShareOne;
    /// <summary>
    /// Set when any revealed card in the current chain is rare, and read once the chain ends to
    /// decide whether a share button appears; it is cleared only on that path.
    /// </summary>
    bool isRareCard;
    /// <summary>
    /// Delay in seconds before a rare card fades in, so the card appears after the "movie_Divine_2"
    /// effect has started.
    /// </summary>
    float effectTime = 0.8f;
    /// <summary>
    /// Scale of each card in a ten-card draw; it is also used to size the grid cells and the model
    /// preview.
    /// </summary>
    float tenScale = 0.5f;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rarePanel = uiPrefab.GetChildControl<UIPanel>("Panel_Rare");
        buttonReturn = uiPrefab.GetChildControl<Transform>("Panel_Rare/Btn_Confirm").AddMissingComponent<UIEventTrigger>();
        // The rare panel's return button closes it early and continues the reveal, the same as the
        // timeout does.
        EventDelegate.Set(buttonReturn.onClick, CloseRareView);
        cardsGrid = uiPrefab.GetChildControl<Transform>("Panel_Cards/Cards_Grid");
        cardsPanel = uiPrefab.GetChildControl<UIPanel>("Panel_Cards");
        rarePanel.gameObject.SetActive(false);
        // The lucky-tip labels are fetched only under this flag, and CheckButtonState touches them
        // only under the same flag.
        if (PluginSingleton<VersionMgr>.Instance.jpMagicDrawRewardBtn)
        {   //活动魔道设置幸运值旋转按钮处理
            luckyTipsOne = uiPrefab.GetChildControl<Transform>("Panel_Cards/Lbl_Lucky").gameObject;
            luckyTipsTen = uiPrefab.GetChildControl<Transform>("Panel_Cards/Lbl_TenLucky").gameObject;
        }
        extraTipsOne = uiPrefab.GetChildControl<Transform>("Panel_Cards/Spt_TipsOne").gameObject;
        extraTipsTen = uiPrefab.GetChildControl<Transform>("Panel_Cards/Spt_TipsTen").gameObject;
        buttonConfirm = uiPrefab.GetChildControl<UIButton>("Panel_Cards/Btn_Confirm");
        buttonAgain = uiPrefab.GetChildControl<UIButton>("Panel_Cards/Btn_Again");
        againSpend = uiPrefab.GetChildControl<UILabelEx>("Panel_Cards/Btn_Again/Lbl_SpendOne");
        costIcon = uiPrefab.GetChildControl<UISprite>("Panel_Cards/Btn_Again/Lbl_SpendOne/Spt_Gold");
        if (PluginSingleton<VersionMgr>.Instance.jpMagicDraw)
        {
            tipsSpecial = uiPrefab.GetChildControl<Transform>("Panel_Rare/Spt_TipsSpecial").gameObject;
            tipsSpecial.gameObject.SetActive(false);
        }
        EventDelegate.Set(buttonConfirm.onClick, Confirm);
        EventDelegate.Set(buttonAgain.onClick, OnceAgain);
        rebateTips = uiPrefab.GetChildControl<Transform>("Panel_Cards/Container_DisCount").gameObject;
        if (PluginSingleton<VersionMgr>.Instance.ruFaceBook)
        {
            btShareOne = uiPrefab.GetChildControl<UIButton>("Panel_Cards/Btn_ShareOne");
            btShareTen = uiPrefab.GetChildControl<UIButton>("Panel_Cards/Btn_ShareTen");
            EventDelegate.Set(btShareTen.onClick, ShareWhenTen);
            EventDelegate.Set(btShareOne.onClick, ShareWhenOne);

        }
        // Listing both panels as sub-panels lets the base window handle them together with the
        // main prefab.
        subUIPanels.Add(cardsPanel);
        subUIPanels.Add(rarePanel);

        // Grid cells are the card prefab's size at ten-draw scale. With five per line, offset.x of
        // two cells puts columns at -2..+2 cells, centred on zero; 700 is the top row's y.
        UIWidget widget = CommonControlMgr.Instance.ViewCard.GetComponent<UIWidget>();
        cellWidth = widget.width * tenScale;
        cellHeight = widget.height * tenScale;
        maxPerLine = 5;
        offset = new Vector2(2 * cellWidth, 700);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Registered on pre-open and removed on pre-close, so draw responses are handled only
        // while the window is open.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)MessageCateory.Role, (int)DrawCardCmd.DRAW_CMD_DRAW_RANDOM_CARD_S, OnGetDrawCardResult);

        WinMsg.RegisterMsg(WinMsgType.ItemsChanged, OnUpdateItem);
        // Called once directly so the repeat-cost label is filled before any item change arrives.
        OnUpdateItem(null);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)MessageCateory.Role, (int)DrawCardCmd.DRAW_CMD_DRAW_RANDOM_CARD_S, OnGetDrawCardResult);
        WinMsg.UnregisterMsg(WinMsgType.ItemsChanged, OnUpdateItem);

    }
    protected override void OnClose()
    {
        base.OnClose();
        UIEffectControl.Instance.ShadeNGUI(false);
        if (PluginSingleton<VersionMgr>.Instance.ruFaceBook)
        {
            btShareOne.gameObject.SetActive(false);
            btShareTen.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Shows the cost of repeating the same draw. It picks the pool for drawType, takes the one or
    /// ten cost, and applies any rebate. The label turns yellow if the player has enough of the
    /// cost item and red if not.
    /// </summary>
    void OnUpdateItem(object[] _objs)
    {
        RefRandomCard info = null;
        switch (Singleton<LotteryMgr>.Instance.drawType)
        {
            case 0:
                info = Singleton<LotteryMgr>.Instance.normalRandom;
                break;
            case 1:
                info = Singleton<LotteryMgr>.Instance.rareRandom;
                break;
            case 3:
                info = Singleton<LotteryMgr>.Instance.magicRandom;
                break;
            case 4:
                info = Singleton<LotteryMgr>.Instance.activityRandom;
                break;
            case 5:
                info = Singleton<LotteryMgr>.Instance.earthRandom;
                break;
            case 6:
                info = Singleton<LotteryMgr>.Instance.waterRandom;
                break;
            case 7:
                info = Singleton<LotteryMgr>.Instance.fireRandom;
                break;
            case 8:
                info = Singleton<LotteryMgr>.Instance.windRandom;
                break;
        }
        // LotteryMgr.once chooses between the single and ten-draw price of the chosen pool.
        int onceCost = Singleton<LotteryMgr>.Instance.once ? info.OneCost : info.TenCost;
        if (Singleton<LotteryMgr>.Instance.drawType == 1 && PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.DivinationRebate) != IconShowType.eIST_No)
            onceCost = PluginSingleton<ActivityMgr>.Instance.divinationRebate.discount * onceCost / 100;
        // Applies only when magicRebate is below 100; at 100 or more, the full cost stays.
        if (Singleton<LotteryMgr>.Instance.drawType == 3 && Singleton<LotteryMgr>.Instance.divinationData.magicRebate < 100)
            onceCost = Singleton<LotteryMgr>.Instance.divinationData.magicRebate * onceCost / 100;//魔道抽奖
        int itemId = info.CostItemID;
        int spend = onceCost;
        RefUniformItem item = RefUniformItem.GetRef(itemId);
        // A crystal cost item shows the "Crystal" sprite; any other type uses
        // "CommonSummonSpell2".
        RefIcon.SetSprite(costIcon, item.ItemType == PrizeType.Crystal ? "Crystal" : "CommonSummonSpell2");
        againSpend.text = spend.ToString();
        againSpend.color = ItemMgr.CheckItemCount(item.ItemType, spend, item.ItemID, false) ? Color.yellow : Color.red;
    }

    /// <summary>
    /// Reveals one card per call and is re-entered from tween or effect callbacks until every
    /// result has a view. The panel depths are raised each time so the cards sit above the window
    /// and the rare panel above the cards.
    /// </summary>
    public void OnGetCards()
    {
        cardsPanel.depth = cardsPanel.sortingOrder = Depth + 5;
        rarePanel.depth = rarePanel.sortingOrder = Depth + 10;
        CheckButtonState(false);

        // End of the chain: every result has a view, so the buttons come back and GetCardOver is
        // broadcast with the confirm button.
        if (cardResult.Count == Singleton<LotteryMgr>.Instance.drawCardResult.Count)
        {
            CheckButtonState(true);
            if (PluginSingleton<VersionMgr>.Instance.ruFaceBook)
            {
                // A share button appears only if a rare card turned up in this chain, and it
                // matches the draw mode. The screenshot is taken just after the buttons are shown.
                if (isRareCard)
                {
                    if (Singleton<LotteryMgr>.Instance.once)
                    {
                        btShareOne.gameObject.SetActive(true);
                        btShareTen.gameObject.SetActive(false);
                    }
                    else
                    {
                        btShareOne.gameObject.SetActive(false);
                        btShareTen.gameObject.SetActive(true);
                    }
                    CoDelegator.Coroutine(EnFaceBookShare());
                    isRareCard = false;
                }
                else
                {
                    btShareOne.gameObject.SetActive(false);
                    btShareTen.gameObject.SetActive(false);
                }
            }
            WinMsg.SendMsg(WinMsgType.GetCardOver, buttonConfirm.gameObject);
            return;
        }

        // drawCardResult and drawCount are read at the same index, so the two lists are expected
        // to line up.
        CardInfo card = Singleton<LotteryMgr>.Instance.drawCardResult[cardResult.Count];
        int num = Singleton<LotteryMgr>.Instance.drawCount[cardResult.Count];
        ViewGroup tempView = null;
        if (card.isChipData)
            tempView = new ViewCardchipGroup();
        else
            tempView = new ViewCardGroup();
        GameObject temp = card.isChipData ? CommonControlMgr.Instance.ViewCardchip : CommonControlMgr.Instance.ViewCard;
        GameObject obj = NGUITools.AddChild(cardsGrid.gameObject, temp);
        // The card starts at zero scale so the scale tweens below can grow it into view.
        obj.transform.localScale = Vector3.zero;
        tempView.InitGroup(obj);

        // Quality is element 1 of StarLevel. At or above GetRareLegendCardViewLevel it counts as
        // rare; equal to that level plays the rare effect, and above it plays the legend effect.
        int quality = card.cardData.StarLevel[1];
        UITweener tween;
        if (Singleton<LotteryMgr>.Instance.once)
        {
            obj.transform.parent = cardsPanel.transform;
            obj.transform.localPosition = Vector3.zero;
            SoundManager.instance.PlaySound("ui_card_appear", 0f);
            // In a single draw, rare non-chip cards other than ID 1041 fade in over the divine
            // movie. The chain continues only after RareEffect's effect finishes, through its
            // callback.
            if (quality >= VersionMgr.GetRareLegendCardViewLevel() && !card.isChipData && card.cardData.ID!=1041)
            {//大魔魂专属逻辑 id1041
                isRareCard = true;
                obj.transform.localScale = Vector3.one * 1.2f;
                UINormalEffect.BeginEffect(this, "movie_Divine_2", cardsPanel.gameObject, 0f, 10000f, false);
                obj.GetComponent<UIWidget>().alpha = 0f;

                tween = TweenAlpha.Begin(obj, 0.5f, 1f);
                tween.delay = effectTime;
                string effect = quality == VersionMgr.GetRareLegendCardViewLevel() ? "UI_RareEffect" : "UI_LegendEffect";
                UIEffectControl.Instance.ShadeNGUI(true);
                // The callback is one-shot, so a finished tween cannot trigger a second reveal.
                EventDelegate.Add(tween.onFinished, delegate { RareEffect(effect, OnGetCards); }, true);
            }
            else
            {
                // Normal single card: spin, grow to 1.2 and settle at the centre, then move on to
                // the next card.
                TweenEuler.Begin(obj, 0.25f, new Vector3(0, 0, -360));
                TweenScale.Begin(obj, 0.45f, Vector3.one * 1.2f);
                tween = TweenPosition.Begin(obj, 0.45f, Vector3.zero);
                EventDelegate.Add(tween.onFinished, OnGetCards, true);
            }
        }
        else
        {
            obj.transform.parent = cardsGrid;
            // Grid slot from the reveal index. For example, index 7 gives column 2 and row 1, so
            // the position is (0, 700 - cellHeight).
            int x = cardResult.Count % maxPerLine;
            int y = cardResult.Count / maxPerLine;
            Vector3 position = new Vector3(x * cellWidth - offset.x, offset.y - y * cellHeight, 0);
            TweenEuler.Begin(obj, 0.25f, new Vector3(0, 0, -360));
            TweenScale.Begin(obj, 0.3f, Vector3.one * tenScale);
            tween = TweenPosition.Begin(obj, 0.45f, position);
            //稀有、传说卡牌是十连抽时特殊处理
            if (quality >= VersionMgr.GetRareLegendCardViewLevel() && !card.isChipData)
            {
                isRareCard = true;
                // The chain is not continued from this tween. OpenGetRareCard shows the card
                // enlarged, and the next OnGetCards comes from CloseRareView.
                OpenGetRareCard(card);
            }
            else
                EventDelegate.Add(tween.onFinished, OnGetCards, true);
            //抽到非普通卡牌就加个转圈特效
            if (quality >= VersionMgr.GetRareLegendCardViewLevel() && !card.isChipData)
                UIWidgetEffect.BeginEffect(this, "UI_CardViewEffect_1", tempView.parent, false);
        }

        if (Singleton<LotteryMgr>.Instance.once)
            ModelPreviewManager.Instance.SetPreviewModifier(1f);
        else
            ModelPreviewManager.Instance.SetPreviewModifier(tenScale);
        // Added after the chain callback on the same tween. The preview animation plays when the
        // card lands, at the same moment the next card starts.
        EventDelegate.Add(tween.onFinished, delegate { ChangeAnimation(tempView, Singleton<LotteryMgr>.Instance.once); }, true);

        tempView.SetCardGroupValue(card, this);
        tempView.SetNumber(num);
        // This runs before any tween finishes, so the next OnGetCards call already sees the
        // incremented Count.
        cardResult.Add(tempView);
    }
    //设置魔道限时掉落特殊图片展示
    public void SetTipsSpecial(bool _active)
    {
        // tipsSpecial exists only when jpMagicDraw is on; callers are expected to check that flag
        // first.
        tipsSpecial.gameObject.SetActive(_active);
    }

    #region 稀有危机限时活动
    /// <summary>
    /// Saves a screenshot for the share strings to point at, waits a frame, and then opens the
    /// share reward window once if a new card was flagged.
    /// </summary>
    IEnumerator EnFaceBookShare()
    {
        Application.CaptureScreenshot("picture0001.png");
        yield return 0;
        if (PluginSingleton<CardManualMgr>.Instance.isNewCard)
        {
            BaseWindowWrapper<ShareRewardWindow>.Open();
            PluginSingleton<CardManualMgr>.Instance.isNewCard = false;
            yield return null;
        }
    }
    void ShareWhenTen()
    {
        // The subject, the body and the screenshot path are joined with "@launchShare@" separators
        // and passed to ThirdPlatformMgr. The ten-draw and one-draw versions build the same
        // string.
        string theShareStr = "19_" + GameMessage.GetLang("RUshare_subject") +
               "@launchShare@" + GameMessage.GetLang("RUshare_body_div") + "@launchShare@" + Application.persistentDataPath + "/picture0001.png@launchShare@";
        Debug.Log(theShareStr);
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(theShareStr);
    }
    void ShareWhenOne()
    {
        string theShareStr = "19_" + GameMessage.GetLang("RUshare_subject") +
               "@launchShare@" + GameMessage.GetLang("RUshare_body_div") + "@launchShare@" + Application.persistentDataPath + "/picture0001.png@launchShare@";
        Debug.Log(theShareStr);
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(theShareStr);
    }
    #endregion

    /// <summary>
    /// Shows or hides all end-of-draw controls together. Tips are shown only when _open is true and
    /// the draw mode or state matches: rebate for crystal draws with an active rebate icon, and
    /// one/ten variants chosen by once.
    /// </summary>
    void CheckButtonState(bool _open)
    {
        buttonConfirm.gameObject.SetActive(_open);
        if (PluginSingleton<VersionMgr>.Instance.ruFaceBook)
        {
            btShareTen.gameObject.SetActive(_open);
            btShareOne.gameObject.SetActive(_open);
        }
        buttonAgain.gameObject.SetActive(_open);
        if (rebateTips != null)
            rebateTips.SetActive(_open && Singleton<LotteryMgr>.Instance.drawType == 1 && PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.DivinationRebate) != IconShowType.eIST_No);
        extraTipsOne.SetActive(_open && Singleton<LotteryMgr>.Instance.once);
        extraTipsTen.SetActive(_open && !Singleton<LotteryMgr>.Instance.once);
        if (PluginSingleton<VersionMgr>.Instance.jpMagicDrawRewardBtn)
        {
            luckyTipsOne.SetActive(_open && Singleton<LotteryMgr>.Instance.isShowTip && Singleton<LotteryMgr>.Instance.once);
            luckyTipsTen.SetActive(_open && Singleton<LotteryMgr>.Instance.isShowTip && !Singleton<LotteryMgr>.Instance.once);
        }
    }

    /// <summary>
    /// Sends the same kind of draw again, by drawType and once. The window reacts only when a draw
    /// response reaches OnGetDrawCardResult. drawType 2 and unknown types send nothing.
    /// </summary>
    void OnceAgain()
    {
        UINormalEffect.StopEffect(cardsPanel.gameObject);
        if (Singleton<LotteryMgr>.Instance.drawType == 0)//普通
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.GoldDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.GoldDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 1)//稀有
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.CrystalDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.CrystalDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 3)//魔道
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.MagicDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.MagicDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 4)//活动
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.ActivityDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.ActivityTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 5)//土属性召唤
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.EarthDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.EarthDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 6)//水属性召唤
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.WaterDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.WaterDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 7)//火属性召唤
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.FireDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.FireDrawTenTimes();
        }
        else if (Singleton<LotteryMgr>.Instance.drawType == 8)//风属性召唤
        {
            if (Singleton<LotteryMgr>.Instance.once)
                Singleton<LotteryMgr>.Instance.WindDrawOnce();
            else
                Singleton<LotteryMgr>.Instance.WindDrawTenTimes();
        }
        // Cleared here and in Confirm so the lucky tips do not appear after the next draw unless
        // set again.
        Singleton<LotteryMgr>.Instance.isShowTip = false;
    }

    /// <summary>
    /// Leaves the result screen, resetting the preview scale and removing every card view before
    /// returning.
    /// </summary>
    void Confirm()
    {
        UINormalEffect.StopEffect(cardsPanel.gameObject);
        ModelPreviewManager.Instance.SetPreviewModifier(1f);
        Singleton<LotteryMgr>.Instance.isShowTip = false;
        ClearCards();
        OnReturn();
    }

    /// <summary>
    /// Shows a rare card from a ten-card draw enlarged on rarePanel. It starts a six-second
    /// auto-close timer that runs on WindowManager's update, and it fades the card in after
    /// effectTime.
    /// </summary>
    void OpenGetRareCard(CardInfo _card)
    {
        ModelPreviewManager.Instance.SetPreviewModifier(1f);
        GameObject theView = NGUITools.AddChild(rarePanel.gameObject, CommonControlMgr.Instance.ViewCard);
        theView.transform.localScale = Vector3.one * 1.2f;
        cardView = new ViewCardGroup();
        cardView.InitGroup(theView);
        cardView.SetCardGroupValue(_card, this);


        rarePanel.gameObject.SetActive(true);
        UINormalEffect.BeginEffect(this, "movie_Divine_2", cardsPanel.gameObject, 0f, 0f, true);

        theView.GetComponent<UIWidget>().alpha = 0f;
        var tween = TweenAlpha.Begin(theView, 0.5f, 1f);
        tween.delay = effectTime;
        viewRareTime = RealTime.time + 6f;
        EventDelegate.Add(WindowManager.Instance.onUpdate, CutDownTime);
        // A click sets the deadline to three seconds from now rather than adding time. For
        // example, a click one second after opening closes the panel at four seconds instead of
        // six.
        EventDelegate.Add(cardView.groupButton.onClick, delegate { viewRareTime = RealTime.time + 3.0f; });
        EventDelegate.Add(tween.onFinished, delegate { ChangeAnimation(cardView, true); }, true);
        string effect = _card.cardData.StarLevel[1] == VersionMgr.GetRareLegendCardViewLevel() ? "UI_RareEffect" : "UI_LegendEffect";
        SoundManager.instance.PlaySound("ui_card_appear", 0f);

        UIEffectControl.Instance.ShadeNGUI(true);
        // DoNothing is used because in a ten-card draw the chain resumes from CloseRareView, not
        // from the effect.
        EventDelegate.Add(tween.onFinished, delegate { RareEffect(effect, UnityEngineExtends.DoNothing); }, true);
    }
    /// <summary>
    /// Plays the rare or legend effect on rarePanel for 3.5 seconds. When it finishes, it runs
    /// _call, lifts the shade, and hides the special tip under jpMagicDraw.
    /// </summary>
    void RareEffect(string _effect, EventDelegate.Callback _call)
    {
        SoundManager.instance.PlaySound("ui_xiyoukapai", 0f);
        UINormalEffect effect = UINormalEffect.BeginEffect(this, _effect, rarePanel.gameObject, 0f, 3.5f, true);
        EventDelegate.Add(effect.OnFinished, _call);
        EventDelegate.Add(effect.OnFinished, delegate { UIEffectControl.Instance.ShadeNGUI(false); });
        if (PluginSingleton<VersionMgr>.Instance.jpMagicDraw)
            EventDelegate.Add(effect.OnFinished, delegate { SetTipsSpecial(false); }, false);
    }
    void ChangeAnimation(ViewGroup _card, bool _playSound)
    {
        // Card views without a model preview are skipped.
        if (_card.preview != null)
            _card.preview.ClickAvatar(_playSound);
    }

    /// <summary>
    /// Polled every frame while a rare card is shown; it closes the view once the deadline passes.
    /// </summary>
    void CutDownTime()
    {
        if (RealTime.time >= viewRareTime)
        {
            CloseRareView();
        }
    }

    /// <summary>
    /// Removing the update hook first stops the timer from closing the panel again. This matters
    /// when the return button got there first. The final OnGetCards moves on to the next card.
    /// </summary>
    void CloseRareView()
    {
        EventDelegate.Remove(WindowManager.Instance.onUpdate, CutDownTime);
        rarePanel.gameObject.SetActive(false);
        if (cardView != null && cardView.parent != null)
        {
            UnityEngineExtends.Destroy(cardView.parent);
            // The view's card value is cleared after its object is destroyed, so cardView no
            // longer refers to the old card.
            cardView.SetCardGroupValue(null, this);
        }
        UINormalEffect.StopEffect(cardsPanel.gameObject);
        UIWidgetEffect.StopEffect(rarePanel.gameObject);
        OnGetCards();
    }

    /// <summary>
    /// Destroys the rare view and every revealed card and empties cardResult, so the next reveal
    /// starts at index 0.
    /// </summary>
    void ClearCards()
    {
        UIEffectControl.Instance.ShadeNGUI(false);
        if (cardView != null && cardView.parent != null)
        {
            UnityEngineExtends.Destroy(cardView.parent);
            cardView.SetCardGroupValue(null, this);
        }
        for (int i = 0; i < cardResult.Count; i++)
        {
            cardResult[i].SetCardGroupValue(null, this);
            UIWidgetEffect.StopEffect(cardResult[i].parent);
            UnityEngineExtends.Destroy(cardResult[i].parent);
        }
        cardResult.Clear();
    }


    /// <summary>
    /// Starts a new reveal: old cards are cleared and the buttons hidden. The 4.5-second intro
    /// movie then calls EffectEnd and stops itself.
    /// </summary>
    public void PlayEffect()
    {
        ClearCards();
        UIEffectControl.Instance.ShadeNGUI(true);
        UINormalEffect eff = UINormalEffect.BeginEffect(this, "movie_Divine_1", this.uiPrefab, 0f, 4.5f, true);
        EventDelegate.Add(eff.OnFinished, EffectEnd);
        EventDelegate.Add(eff.OnFinished, eff.StopEffect);
        CheckButtonState(false);
    }

    void EffectEnd()
    {
        UIEffectControl.Instance.ShadeNGUI(false);
        OnGetCards();
    }

    /// <summary>
    /// Only a GR_OK result starts the animation; any other result leaves the window as it is. The
    /// panel depth is reset here, and OnGetCards raises it again.
    /// </summary>
    void OnGetDrawCardResult(NetworkPacket _msg)
    {
        S_DrawRandomCards.data rsp = _msg.GetPacketData<S_DrawRandomCards.data>();
        var res = (GeneralErrorResult)rsp.res;
        if (res == GeneralErrorResult.GR_OK)
        {
            cardsPanel.depth = cardsPanel.sortingOrder = Depth;
            ModelPreviewManager.Instance.SetPreviewModifier(1f);
            UIWidgetEffect.StopEffect(this.uiPrefab);
            PlayEffect();
        }

    }
}
