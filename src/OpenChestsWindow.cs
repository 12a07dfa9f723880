/*
 * Reward window for opened chests and treasure draws. A GetChests overload or GetTreausreReward
 * stores a copy of the rewards, precomputes grid positions, hides the three buttons, queues the
 * close callback and opens. OnOpen plays a drop effect whose finish runs ViewChestsReward, which
 * spawns the items, tweens them into place with staggered delays and, after the last tween, shows
 * confirm plus open-again and draw-again where their flags allow. OnPreClose clears Count, and
 * OnClose destroys the spawned items, stops the three button timers and clears both flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Desc:宝箱界面
/// </summary>
public class OpenChestsWindow : BaseWindowWrapper<OpenChestsWindow>
{
    public OpenChestsWindow()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        buttonConfirm = uiPrefab.GetChildControl<UIButton>("Btn_Confirm");
        EventDelegate.Set(buttonConfirm.onClick, DoClose);
        buttonOpenAgain = uiPrefab.GetChildControl<UIButton>("Btn_OpenAgain");
        EventDelegate.Set(buttonOpenAgain.onClick, OpenAgain);
        treasureAgain = uiPrefab.GetChildControl<UIButton>("Btn_DrawTen");
        againPrice    = uiPrefab.GetChildControl<UILabelEx>("Btn_DrawTen/Lbl_Cost");
        treasureType  = uiPrefab.GetChildControl<UILabelEx>("Btn_DrawTen/Lbl_one");
        EventDelegate.Set(treasureAgain.onClick,TreasureAgain);
        rewardGrid = uiPrefab.GetChildControl<Transform>("Anchor");
        subUIPanels.Add(uiPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        UINormalEffect uiEffect = UINormalEffect.BeginEffect(this, "UI_DropChests", uiPrefab, 0f, 1.35f, false);
        // Rewards are laid out only after the drop effect has finished.
        EventDelegate.Add(uiEffect.OnFinished, ViewChestsReward);
    }
    /// <summary>
    /// If the equipment-limit check returns true, the window just closes without using anything.
    /// Otherwise it uses the smaller of the owned count and BagUseWindow's max use number: owning 7
    /// with a max of 10 sends 7.
    /// </summary>
    protected void OpenAgain()
    {
        if (PluginSingleton<ItemMgr>.Instance.CheckEquipLimit(true))
        {
            DoClose();
            return;
        }
        Count = PluginSingleton<ItemMgr>.Instance.GetItemCount(BagUseWindow.instance.GetUseItem().itemData.ItemID);
        int _curNum;
        int firstNum = BagUseWindow.instance.GetMaxUseNum();
        if (Count >= firstNum)
        {
            _curNum = firstNum;
        }
        else
        {
            _curNum = Count;
        }
        PluginSingleton<ItemMgr>.Instance.Send_UseItem(BagUseWindow.instance.GetUseItem().itemData.ItemID, _curNum);
        DoClose();
    }
    /// <summary>
    /// Resends the treasure-hunt request with the stored type (1 or 10 as set by
    /// GetTreausreReward), then closes.
    /// </summary>
    protected void TreasureAgain()
    {
        PluginSingleton<ActivityMgr>.Instance.Send_C0c97_SubmitTreasureHunt(type);
        DoClose();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        // Clearing Count keeps a later open from offering open-again based on a stale item count.
        Count = 0;
    }

    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < itemList.Count; i++)
        {
            // Destroys each group's parent object, which is the instance NGUITools.AddChild
            // created in ViewChestsReward.
            itemList[i].parent.Destroy();
        }
        itemList.Clear();
        // Stops any pending button activation so it cannot fire on a closed window.
        TimerCallBack.StopTimer("ActiveConfirm");
        TimerCallBack.StopTimer("ActiveOpenAgain");
        TimerCallBack.StopTimer("ActiveTreasureAgain");
        useOpenAgain = false;
        useTreasureAgain = false;
    }

    void ViewChestsReward()
    {
        float delayTime = 0f;
        UITweener lastTween = null;
        // Each item fades in from alpha 0 over 0.2 s while moving to its slot, with a delay that
        // grows 0.08 s per item: the fourth item (i = 3) starts at 0.24 s and lands at 0.44 s.
        for (int i = 0; i < rewardList.Count; i++)
        {
            RewardStruct rewardInfo = rewardList[i];
            GameObject groupItem = NGUITools.AddChild(uiPrefab, Singleton<CommonControlMgr>.Instance.PrefabItem);
            ItemGroup itemGroup = new ItemGroup();
            itemGroup.InitGroup(groupItem);
            itemGroup.SetGroupValue(rewardInfo, false);
            int quality = itemGroup.itemData.quality;
            // Items of quality 4 or higher get an extra highlight effect.
            if (quality >= 4)
            {
                UIWidgetEffect.BeginEffect(this, "UI_Card_TopArticle", groupItem);
            }
            itemGroup.UseItemTips(UIWidget.Pivot.Top);
            itemList.Add(itemGroup);
            TweenPosition tp = TweenPosition.Begin(groupItem, 0.2f, targetPos[i] + rewardGrid.localPosition);
            TweenAlpha    ta = TweenAlpha.Begin(groupItem, 0.2f, 1f);
            tp.ignoreTimeScale = ta.ignoreTimeScale = false;
            ta.from = 0;
            ta.ResetToBeginning();
            tp.delay = ta.delay = delayTime;
            delayTime += 0.08f;
            lastTween = ta;
        }
        // lastTween is the final item's alpha tween, so the buttons appear when the last item
        // lands. GetChests never opens with an empty list, so it is set here.
        TimerCallBack.StartTimer("ActiveConfirm", (lastTween.delay + lastTween.duration), false, () =>
        {
            buttonConfirm.gameObject.SetActive(true);
        });

        if (Count > 0 && useOpenAgain)
        {
            TimerCallBack.StartTimer("ActiveOpenAgain", (lastTween.delay + lastTween.duration), false, () =>
            {
                buttonOpenAgain.gameObject.SetActive(true);
            });
        }
        // Draw-again is offered only for types 1 or 10 and only when the crystal check in
        // GetTreausreReward passed.
        if (type == 1 || type == 10)
        {
            if (useTreasureAgain)
            {
                TimerCallBack.StartTimer("ActiveTreasureAgain", (lastTween.delay + lastTween.duration), false, () =>
                {
                    treasureAgain.gameObject.SetActive(true);
                });
            }
        }
        BaseWindowWrapper<RareCardViewWindow>.instance.OpenRareCardView(rewardList);
    }

    /// <summary>
    /// Lays out up to maxCell items per row, spaced 240 by 180, then centres the block by
    /// subtracting half its span. With 8 rewards, columns reach 5 and rows reach 1, so the offset
    /// is (600, -90). Item 0 lands at (-600, 90) and item 6 at (-600, -90).
    /// </summary>
    void GenerateTagetPos()
    {
        targetPos.Clear();
        int maxLayout = 0;
        int maxHeight = 0;

        for (int i = 0; i < rewardList.Count; i++)
        {
            int x = i % maxCell;
            int y = i / maxCell;
            maxLayout = Mathf.Max(maxLayout, x);
            maxHeight = Mathf.Max(maxHeight, y);
            targetPos.Add(new Vector3(itemSize.x * x, -itemSize.y * y, 0));
        }
        float _x = maxLayout * itemSize.x / 2f;
        float _y = -maxHeight * itemSize.y / 2f;
        for (int i = 0; i < targetPos.Count; i++)
        {
            targetPos[i] -= new Vector3(_x, _y, 0);
        }
    }
    /// <summary>
    /// Converts fight prizes to rewards. Only this overload sets useOpenAgain, which otherwise
    /// keeps its last value and is cleared on close.
    /// </summary>
    public void GetChests(List<core.FightPrize.data> _prizeList, EventDelegate.Callback _closeCall, bool _useOpenAgain = false)
    {
        List<RewardStruct> currendList = RefReward.GetRewardList(_prizeList);
        useOpenAgain = _useOpenAgain;
        GetChests(currendList,_closeCall);
    }
    /// <summary>
    /// Type 1 shows the free-draw count while free draws remain, hiding the cost icon, and
    /// otherwise the single cost. Any other type shows the ten-draw cost. The crystal check always
    /// uses the configured cost, even while draws are free.
    /// </summary>
    public void GetTreausreReward(List<RewardStruct> _prizeList, EventDelegate.Callback _closeCall,int _type)
    {
        int cost = 0;
        if (_type == 1)
        {
            treasureType.text = "$Win_ActivitySearch_DrawOnce";
            cost = PluginSingleton<GeneralDefine>.Instance.TreasyreOnceCost;
            againPrice.GetChildControl<UISprite>("Spt_Icon").enabled = PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.freeNum <= 0;
            if (PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.freeNum > 0)
            {
                againPrice.text = GameMessage.GetLang("$Win_Divination_Free", PluginSingleton<ActivityMgr>.Instance.treasurePanelInfo.freeNum);
            }
            else
            {
                againPrice.text = PluginSingleton<GeneralDefine>.Instance.TreasyreOnceCost.ToString();
            }
        }
        else
        {
            againPrice.GetChildControl<UISprite>("Spt_Icon").enabled = true;
            treasureType.text = "$Win_ActivitySearch_DrawTen";
            cost = PluginSingleton<GeneralDefine>.Instance.TreasyreTenCost;
            againPrice.text = cost.ToString();
        }
        type = _type;
        useTreasureAgain = PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, cost, false);

        GetChests(_prizeList, _closeCall);
    }

    public void GetChests(List<RewardStruct> _prizeList, EventDelegate.Callback _closeCall)
    {
        // An empty list calls the close callback at once and never opens the window.
        if (_prizeList.Count <= 0)
        {
            if (_closeCall != null)
                _closeCall();
            return;
        }
        // The callback is added as one-shot, so it runs on a single close only.
        EventDelegate.Add(OnCloseCallBack, _closeCall, true);
        rewardList = new List<RewardStruct>(_prizeList);
        GenerateTagetPos();
        buttonConfirm.gameObject.SetActive(false);
        buttonOpenAgain.gameObject.SetActive(false);
        treasureAgain.gameObject.SetActive(false);
        // Count is refreshed only when the item last used in BagUseWindow is one of these box
        // types; otherwise it keeps its value, 0 after a close.
        if (BagUseWindow.instance.GetUseItem().itemData!=null)
        {
            RefItem refItem = RefItem.GetRefItem(BagUseWindow.instance.GetUseItem().itemData.ItemID);
            if (refItem.ItemUseType == ItemUseType.SEL_GIFT_BOX || refItem.ItemUseType == ItemUseType.LOTTERY_BOX || refItem.ItemUseType == ItemUseType.LOTTERY_BOX_TEN
                || refItem.ItemUseType == ItemUseType.ACTIVE_BORX || refItem.ItemUseType == ItemUseType.ACTIVE_BORX_TEN || refItem.ItemUseType == ItemUseType.NEWER_BOX)
            {
                Count = PluginSingleton<ItemMgr>.Instance.GetItemCount(BagUseWindow.instance.GetUseItem().itemData.ItemID);
            }
        }
        DoOpen();
    }

    UIButton buttonConfirm;
    Transform rewardGrid;
    int Count = 0;
    UIButton buttonOpenAgain;
    bool useOpenAgain = false;

    UIButton treasureAgain;
    UILabelEx againPrice;
    UILabelEx treasureType;
    bool useTreasureAgain = false;

    List<RewardStruct> rewardList = new List<RewardStruct>();
    int maxCell = 6;
    Vector2 itemSize = new Vector2(240f, 180f);
    List<Vector3> targetPos = new List<Vector3>();
    List<ItemGroup> itemList = new List<ItemGroup>();
    /// <summary>
    /// Treasure draw type, 1 or 10, set by GetTreausreReward and resent by TreasureAgain.
    /// </summary>
    int type = 1;
}
