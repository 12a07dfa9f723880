/*
 * Drives the mining window. A slider picks how many digging-tool items to use, and a second
 * counter picks how many extra dig attempts to buy with crystals. OnInitUIControlLogic finds the
 * child widgets and wires their handlers. Each opening registers the item-use reply handler and a
 * per-frame timer refresh, rebuilds the use slider and resets the purchase count to one; closing
 * removes both registrations. The selected use count lives only as the text of lblCurNum, so OnUse
 * and the +/- handlers parse it back, and every selection change writes it through SldSelectOne.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineUseWindow : BaseWindowWrapper<MineUseWindow>
{

    /// <summary>
    /// Upper bound of the use slider: curTotalNum is the smaller of the owned tool count and this
    /// value.
    /// </summary>
    private const int MaxUseNum = 50;

    private UIButton btnUse;        //使用按钮
    private UILabelEx lblUse;       //“使用”   文本
    private UILabelEx lblMinNum;    //滑动条最小值
    private UILabelEx lblMaxNum;    //滑动条最大值
    private UILabelEx lblCurNum;    //滑动条当前值
    private UISliderEx sldNum;      //底部选择滑动条
    private UIButton btnReduce;     //减少按钮
    private UIButton btnAdd;        //增加按钮
    private UIButton btnClose;      //关闭按钮

    private UILabelEx restBuyTimes;     //可购买的总次数
    private UIButton reduceBtn;         //购买次数减少
    private UIButton addBtn;            //购买次数增加
    private UILabelEx buyNum;           //购买数量
    private UILabelEx buyPrice;         //购买价格
    private UIButton buyBtn;            //购买按钮
    private UILabelEx recoveryTime;     //体力恢复时间
    private UILabelEx curTimes;         //挖矿次数
    private UILabelEx minePickNum;      //拥有数量
    private int curTotalNum;            //当前滑动条总值
    //取决于道具数量 和50次的较小值

    private UILabel lblLimitNum;
    private int buyTimesLimit;

    //发送次数所用值
    private int mineDiggerID = RefGeneral.GetIntValue("MineDiggerID",0);
    /// <summary>
    /// Number of dig attempts in the pending purchase; RefreshBuy keeps it between 1 and the
    /// remaining allowance, or at 1 when none remain.
    /// </summary>
    private int buyTimesNum = 1;        //购买次数

    protected override void OnInitUIControlLogic()
    {
        btnUse = uiPrefab.GetChildControl<UIButton>("Btn_Use");
        lblUse = uiPrefab.GetChildControl<UILabelEx>("Btn_Use/Lbl_Content");
        lblMinNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Num/Lbl_Min");
        lblMaxNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Num/Lbl_Max");
        lblCurNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Num/Thumb/Lbl_Num");
        sldNum = uiPrefab.GetChildControl<UISliderEx>("Slider_Num");
        btnReduce = uiPrefab.GetChildControl<UIButton>("Slider_Num/Btn_Less");
        btnAdd = uiPrefab.GetChildControl<UIButton>("Slider_Num/Btn_More"); 
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        lblLimitNum = uiPrefab.GetChildControl<UILabel>("Slider_Num/Lbl_Limit");
        restBuyTimes = uiPrefab.GetChildControl<UILabelEx>("Slider_Buy/Lbl_Limit");
        reduceBtn = uiPrefab.GetChildControl<UIButton>("Slider_Buy/Btn_Less");
        addBtn = uiPrefab.GetChildControl<UIButton>("Slider_Buy/Btn_More");
        buyNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Buy/Lbl_Num");
        buyPrice = uiPrefab.GetChildControl<UILabelEx>("Btn_Buy/Lbl_Num");
        buyBtn = uiPrefab.GetChildControl<UIButton>("Btn_Buy");
        recoveryTime = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_Time");
        curTimes = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_Num");
        minePickNum = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_UseNum");

        // Set replaces any delegates already on each event, so running this setup again does not
        // stack handlers.
        EventDelegate.Set(btnClose.onClick, DoClose);
        EventDelegate.Set(btnUse.onClick, OnUse);
        EventDelegate.Set(sldNum.onChange, OnSldChange);
        EventDelegate.Set(btnReduce.onClick, OnReduce);
        EventDelegate.Set(btnAdd.onClick, OnAdd);
        EventDelegate.Set(buyBtn.onClick, OnBuy);
        EventDelegate.Set(reduceBtn.onClick, OnBuyReduce);
        EventDelegate.Set(addBtn.onClick, OnBuyAdd);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Registered on each opening and removed in OnPreClose, so use replies are handled only
        // while the window is shown.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 5, OnUseItem, false);
        // RefreshTime then runs on every WindowManager update while the window is open, keeping
        // the recovery countdown live.
        EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);
        RefreshUse();
        // The purchase count is reset before RefreshBuy, so each opening starts at one attempt.
        buyTimesNum = 1;
        RefreshBuy();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 5, OnUseItem);
        EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
    }

    private void RefreshTime()
    {
        // Shows nothing once the dig count has reached the configured limit; otherwise it shows
        // the daily refresh manager's recovery time string.
        recoveryTime.text = PluginSingleton<AdventureMineMgr>.Instance.digNum >= RefGeneral.GetIntValue("DigMineLimitNum", 0) ? string.Empty : PluginSingleton<DailyRefreshValueMgr>.Instance.mineDiggerRefreshInfo.GetRecoverTime();
    }

    //点击购买挖掘次数
    private void OnBuy()
    {
        //先判断 次数 是否为零
        if (GetRestNum() == 0)
        {
            //已是最高VIP的购买次数时 提示今日购买次数已全部使用完毕，请下一日再尝试购买
            RefVIP vipInfo = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();//个人
            // Comparing against the last VIP level entry tells whether the player already has the
            // top purchase allowance. If so, only a come-back-tomorrow message is shown; otherwise
            // the prompt offers to open the crystal shop.
            if (vipInfo.BuyDiggerTimes == (RefVIP.GetRefVIPInfo(RefVIP.vip.Count - 1).BuyDiggerTimes))
            {
                GameMessage.ShowMessage("DigNextDayTips");
                return;
            }
            //跳转商店
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("DigNumNotEnough"), GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), delegate
            {
            },
            delegate
            {
                WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
            }, false);
            return;
        }

        // The confirmation quotes the summed price for buyTimesNum attempts, and the purchase
        // request is sent only from the OK callback.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("BuyDigNumTips", GetPrice(), buyTimesNum), GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), delegate
        {
           
        },
            delegate
            {
                PluginSingleton<AdventureMineMgr>.Instance.C2020_MineCave_BuyDigger(buyTimesNum);
            }
         , false);


    }

    private void OnBuyReduce()
    {
        --buyTimesNum;
        RefreshBuy();
    }

    private void OnBuyAdd()
    {
        ++buyTimesNum;
        RefreshBuy();
    }

    private void RefreshBuy()
    {
        int rest = GetRestNum();
        // Example: rest 3 and buyTimesNum 5 gives 3. A rest of 0 or below clamps to 1, because the
        // upper bound is raised to at least 1.
        buyTimesNum = Mathf.Clamp(buyTimesNum, 1, Mathf.Max(1, rest));
        buyNum.text = buyTimesNum.ToString();
        // With nothing left to buy, the price shows 0 rather than the cost of one attempt.
        buyPrice.text = rest > 0 ? GetPrice().ToString() : "0";
        restBuyTimes.text = Mathf.Max(0, rest).ToString();
        reduceBtn.isEnabled = buyTimesNum > 1;
        // With rest 0 and a count of 1 this is false, so both buttons are disabled when no
        // purchases remain.
        addBtn.isEnabled = buyTimesNum < rest;
    }

    private void OnUse()
    {
        //先判断背包里是否有镐子
        RefItem refItem = RefItem.GetRefItem(RefUniformItem.GetRef(mineDiggerID).ItemID);
        if (refItem == null)
        {
            return;
        }
        //有的话直接使用
        if (PluginSingleton<ItemMgr>.Instance.GetItemCount(RefUniformItem.GetRef(mineDiggerID).ItemID) != 0)
        {
            PluginSingleton<ItemMgr>.Instance.Send_UseItem(RefUniformItem.GetRef(mineDiggerID).ItemID, int.Parse(lblCurNum.text));
        }
        else
        {
            //没有的话，跳转商店
            DefaultOpen.OpenMarketShopWindow(MarketTab.Prop);
        }
       

    }

    private void OnSldChange()
    {
        // Maps the slider fraction to a count by truncation. Value 0.5 with curTotalNum 10 gives
        // 5; value 0 becomes 1 after the next line; any value gives 0 when nothing is owned.
        int temp = (int)(sldNum.value * curTotalNum);
        temp = Mathf.Max(1, temp);
        temp = curTotalNum == 0 ? 0 : temp;
        lblCurNum.text = temp.ToString();
        
        SldSelectOne(temp);
    }

    private void OnReduce()
    {
        // The selection is read back from the label. SelectNum passes it to SldSelectOne, which
        // clamps it, so stepping below 1 or above curTotalNum is pulled back.
        int num = int.Parse(lblCurNum.text);
        --num;
        SelectNum(num);


    }

    private void OnAdd()
    {
        int num = int.Parse(lblCurNum.text);
        ++num; 
        SelectNum(num);
    }


    public void RefreshUse()
    {
        // This local shadows the field. The label below shows the full owned count, while the
        // field keeps the capped value for the slider; for example, 80 owned shows 80, but the
        // slider maxes at 50.
        int curTotalNum = PluginSingleton<ItemMgr>.Instance.GetItemCount(RefUniformItem.GetRef(mineDiggerID).ItemID);
        this.curTotalNum = Mathf.Min(curTotalNum, MaxUseNum);
        minePickNum.text = (GameMessage.GetLang("$Win_BagUse_ItemNum")) + ":" + curTotalNum;
        if (curTotalNum != 0)
        { 
            lblUse.text = GameMessage.GetLang("$Win_Bag_ItemDetialUse");

        }
        else //没物品
        {
            lblUse.text = GameMessage.GetLang("$Win_ActDiscount_GoAndBuy");
        }

        //-----------当前挖矿次数-------------
        curTimes.text = GameMessage.GetLang("CurDigMineTims", PluginSingleton<AdventureMineMgr>.Instance.digNum, RefGeneral.GetIntValue("DigMineLimitNum", 0));

        // The selection resets to one, with the slider at its left end.
        SldSelectOne(1);
        sldNum.value = 0;
    }

    //获取 剩余次数
    private int GetRestNum() {

        // Remaining purchases are the VIP allowance minus the purchases already made. The result
        // can be negative, which RefreshBuy displays as 0.
        return PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().BuyDiggerTimes - PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes;
        
    }

    //购买价格
    private int GetPrice() {

        int price = 0;
        // Prices are looked up per purchase index. Buying 3 after 2 earlier purchases sums the
        // price entries for indices 2, 3 and 4.
        for (int i = PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes; i < PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes + buyTimesNum; ++i)
        {
            price += RefCrystalPrice.GetRefCrystalPrice(i).BuyDigerPrice;
            
        }
        return price;
    }

    /// <summary>
    /// Syncs the three labels and the +/- buttons with a count, clamped to 1..curTotalNum. It does
    /// not move the slider itself; callers set sldNum.value.
    /// </summary>
    private void SldSelectOne(int value = 1)
    {
        if (curTotalNum == 0)
        {
            sldNum.value = 0;
            lblMinNum.text = "0";
            lblCurNum.text = "0";
            lblMaxNum.text = "0";
            // With nothing owned, the slider and both buttons are disabled and all labels show 0.
            sldNum.enabled = false;
            btnAdd.isEnabled = false;
            btnReduce.isEnabled = false;
        }
        else
        {
            value = Mathf.Min(value, curTotalNum);
            value = Mathf.Max(1, value);
            lblCurNum.text = value.ToString();
            lblMinNum.text = "1";
            lblMaxNum.text = curTotalNum.ToString();
            sldNum.enabled = true;
            btnAdd.isEnabled = !(value == curTotalNum);
            btnReduce.isEnabled = !(value == 1);
        }
    }


    public void SelectNum(int num)
    {
        // Positions the slider at num/curTotalNum; for example, 3 of 10 gives 0.3. Setting the
        // value may fire onChange, which recomputes the count from the slider.
        sldNum.value = (float)num / curTotalNum;
        SldSelectOne(num);
    }

    //使用道具
    private void OnUseItem(CrystalNetClient.NetworkPacket _msg)
    { 
        c2g.S_UseItem.data data = _msg.GetPacketData<c2g.S_UseItem.data>();
        // Any non-success result only shows a failure message; the window stays open and nothing
        // is refreshed.
        if (data.res != core.ProtoEnum.GeneralErrorResult.Succeed)
        {
            GameMessage.ShowMessage("UseFail");
            return;
        }
        RefItem refItem = RefItem.GetRefItem(data.itemId);
        //宝箱类型
        if (refItem.ItemUseType == RefDefine.ItemUseType.PresentGiftBox
            || refItem.ItemUseType == RefDefine.ItemUseType.CabinetGiftBox
            || refItem.ItemUseType == RefDefine.ItemUseType.FighterGiftBox
            || refItem.ItemUseType == RefDefine.ItemUseType.HeadGiftBox
            || refItem.ItemUseType == RefDefine.ItemUseType.SyncopationGiftBox
            || refItem.ItemUseType == RefDefine.ItemUseType.HeartGiftBox
            )
        {
            BaseWindowWrapper<OpenChestsWindow>.instance.GetChests(data.prizeList, UnityEngineExtends.DoNothing);
        }
        else
        {
           
            List<RewardStruct> rewardList = new List<RewardStruct>();
            foreach (var item in data.prizeList)
            {
                RefUniformItem refItems = RefUniformItem.GetRef((PrizeType)item.prizeType, item.prizeID);
                RewardStruct reward = new RewardStruct(refItems, item.amount);
                rewardList.Add(reward);

            }
            //打开奖励飘窗
            BaseWindowWrapper<GetRewardWindow>.Open();
            BaseWindowWrapper<GetRewardWindow>.instance.SetCombineData(rewardList);
        }


        // Reached only after a successful use: the counts are rebuilt from the item manager, and
        // then the window closes.
        RefreshUse();
        DoClose();
    }
}
