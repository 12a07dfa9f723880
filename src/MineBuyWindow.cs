/*
 * Lets the player buy extra mine dig attempts with crystals, and shows the dig count, the recovery
 * timer and the pick count. RefreshBuy works out how many attempts can be bought, capped at
 * MaxUseNum. The slider, the plus and minus buttons and SelectNum all end in SldSelectOne, which
 * keeps the slider, the buttons, the count label and the summed price in step. The count label is
 * the value OnBuy later sends through AdventureMineMgr. The reply handler registered in OnPreOpen
 * then refreshes and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineBuyWindow : BaseWindowWrapper<MineBuyWindow>
{
    private UIButton btnUse;
    private UILabelEx lblUse;
    private UILabelEx lblMinNum;
    private UILabelEx lblMaxNum;
    private UILabelEx lblCurNum;
    private UISliderEx sldNum;
    private UIButton btnReduce;
    private UIButton btnAdd;
    private UIButton btnClose;

    /// <summary>
    /// Upper bound on how many attempts one purchase can select, whatever the remaining allowance.
    /// </summary>
    const int MaxUseNum = 50;
    private int mineDiggerID = RefGeneral.GetIntValue("MineDiggerID", 0);
    private UILabelEx restBuyTimes;
    private UIButton reduceBtn;
    private UIButton addBtn;
    private UILabelEx buyNum;
    private UILabelEx buyPrice;
    private UIButton buyBtn;
    private UILabelEx recoveryTime;
    private UILabelEx curTimes;
    private UILabelEx minePickNum;

    /// <summary>
    /// Slider maximum, equal to min(remaining purchases, MaxUseNum); zero puts the selector into
    /// its locked state.
    /// </summary>
    private int curTotalNum;
    private UILabel lblLimitNum;
    
    private int buyTimesNum = 1;
    private int buyTimesLimit;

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

        restBuyTimes = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_Limit");
        reduceBtn = uiPrefab.GetChildControl<UIButton>("Slider_Buy/Btn_Less");
        addBtn = uiPrefab.GetChildControl<UIButton>("Slider_Buy/Btn_More");
        buyNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Buy/Lbl_Num");
        buyPrice = uiPrefab.GetChildControl<UILabelEx>("Btn_Buy/Lbl_Num");
        buyBtn = uiPrefab.GetChildControl<UIButton>("Btn_Buy");
        recoveryTime = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_Time");
        curTimes = uiPrefab.GetChildControl<UILabelEx>("Spt_Item/Lbl_Num");
        minePickNum = uiPrefab.GetChildControl<UILabelEx>("Slider_Num/Lbl_Limit");
        
        EventDelegate.Set(buyBtn.onClick, OnBuy);
        EventDelegate.Set(btnClose.onClick, DoClose);
        EventDelegate.Set(btnUse.onClick, OnUse);
        EventDelegate.Set(sldNum.onChange, OnSldChange);
        EventDelegate.Set(btnReduce.onClick, OnReduce);
        EventDelegate.Set(btnAdd.onClick, OnAdd);
        

    }
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Handler for the buy reply; it is removed with the same pair in OnPreClose, so replies
        // stop reaching the window once it closes.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 32, OnBuyTimes, false);
        // RefreshTime runs on every UI update while the window is open, which keeps the countdown
        // live; it is removed again in OnPreClose.
        EventDelegate.Add(WindowManager.Instance.onUpdate,RefreshTime);
        RefreshBuy();
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 32, OnBuyTimes);
        EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
    }
    private void RefreshTime()
    {
        // Once the dig count reaches DigMineLimitNum, the recovery countdown is blanked; otherwise
        // it shows the time left until the next recovered attempt.
        recoveryTime.text = PluginSingleton<AdventureMineMgr>.Instance.digNum
            >= RefGeneral.GetIntValue("DigMineLimitNum", 0)
             ? string.Empty :
            PluginSingleton<DailyRefreshValueMgr>.Instance.mineDiggerRefreshInfo.GetRecoverTime();
    }
    /// <summary>
    /// 购买次数
    /// </summary>
    private void OnBuy()
    {
        // No purchases are left at the current VIP allowance.
        if (GetRestNum() == 0)
        {
            RefVIP vipInfo = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
            // An allowance equal to the last VIP entry's gets only a next-day hint; any other
            // allowance gets a prompt whose OK opens the crystal shop with the resource bar.
            if (vipInfo.BuyDiggerTimes == RefVIP.GetRefVIPInfo(RefVIP.vip.Count - 1).BuyDiggerTimes)
            {
                GameMessage.ShowMessage("DigNextDayTips");
            }
            else
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("DigNumNotEnough"),
                GameMessage.GetLang("Cancel"),
                GameMessage.GetLang("OK"),
                UnityEngineExtends.DoNothing,
                () =>
                {
                    WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(
                    BaseWindowWrapper<ShopBuyCrystalWindow>.instance,
                    BaseWindowWrapper<PlayerResourceBarWindow>.instance);
                },
                false);
            }
        }
        else
        {
            // The confirm text uses the displayed price and count, and the request amount is
            // parsed back from the count label, so that label must hold a plain integer.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("BuyDigNumTips", buyPrice.text, lblCurNum.text),
                GameMessage.GetLang("Cancel"),
                GameMessage.GetLang("OK"),
                UnityEngineExtends.DoNothing,
                () =>
                {
                    PluginSingleton<AdventureMineMgr>.Instance.C2020_MineCave_BuyDigger(int.Parse(lblCurNum.text));
                },
                false);
        }
        
    }
    /// <summary>
    /// 使用勘测镐
    /// </summary>
    private void OnUse()
    {
        DoClose();
        BaseWindowWrapper<MineUseWindow>.Open();
    }
    private void OnSldChange()
    {
        // Maps the slider position to a count by truncating, e.g. value 0.55 with 10 available
        // gives 5. Value 0 is raised to 1 so at least one is selected, unless nothing is
        // available, in which case it stays 0.
        int cn = (int)(sldNum.value * curTotalNum);
        cn = Mathf.Max(1, cn);
        cn = curTotalNum == 0 ? 0 : cn;
        lblCurNum.text = cn.ToString();
        SldSelectOne(cn);
    }
    private void OnReduce()
    {
        // Steps from the displayed count; SldSelectOne clamps the result, so pressing minus at 1
        // stays at 1.
        int ct = int.Parse(lblCurNum.text);
        ct--;
        SelectNum(ct);
    }
    private void OnAdd()
    {
        int ct = int.Parse(lblCurNum.text);
        ct++;
        SelectNum(ct);
    }
    public void RefreshBuy()
    {
        // E.g. 80 purchases left gives 50, and 7 left gives 7.
        curTotalNum = Mathf.Min(GetRestNum(),MaxUseNum);
        restBuyTimes.text = GameMessage.GetLang("DigRestBuyTimes",GetRestNum());
        int pickNum = PluginSingleton<ItemMgr>.Instance.GetItemCount(RefUniformItem.GetRef(mineDiggerID).ItemID);
        minePickNum.text = pickNum.ToString();
        curTimes.text = GameMessage.GetLang("CurDigMineTims", PluginSingleton<AdventureMineMgr>.Instance.digNum, RefGeneral.GetIntValue("DigMineLimitNum", 0));
        // Selects one by default, then puts the slider thumb back at its start.
        SldSelectOne();
        sldNum.value = 0;
    }
    /// <summary>
    /// 获取剩余购买次数
    /// </summary>
    int GetRestNum()
    {
        // VIP purchase allowance minus the purchases already recorded by AdventureMineMgr.
        return PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().BuyDiggerTimes - PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes;
    }
    int GetPrice(int _buyNum)
    {
        // Each purchase has its own price row, indexed by how many have been bought so far. E.g.
        // with 3 bought and _buyNum 2, it adds the rows for index 3 and 4; _buyNum 0 adds nothing
        // and returns 0.
        int p = 0;
        for (int i = PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes; i < PluginSingleton<AdventureMineMgr>.Instance.mineBuyTimes + _buyNum; i++)
        {
            p += RefCrystalPrice.GetRefCrystalPrice(i).BuyDigerPrice;
        }
        return p;
    }
    /// <summary>
    /// 默认选中一个
    /// </summary>
    void SldSelectOne(int value = 1)
    {
        // Nothing to buy: every label reads 0, and the slider and both step buttons are locked.
        if (curTotalNum == 0)
        {
            sldNum.value = 0;
            lblMinNum.text = "0";
            lblCurNum.text = "0";
            lblMaxNum.text = "0";
            sldNum.enabled = false;
            btnAdd.isEnabled = false;
            btnReduce.isEnabled = false;
            // NGUI color markup shows the cost in red when the player's crystal is below it.
            buyPrice.text = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= GetPrice(0) ? GetPrice(0).ToString() : string.Format("[FF0000]{0}[-]", GetPrice(0));
        }
        else
        {
            // Clamps into [1, curTotalNum]; e.g. with 10 available, 0 becomes 1 and 12 becomes 10.
            // The plus or minus button is then disabled at the matching end.
            value = Mathf.Min(value, curTotalNum);
            value = Mathf.Max(1, value);
            lblCurNum.text = value.ToString();
            lblMinNum.text = "1";
            lblMaxNum.text = curTotalNum.ToString();
            sldNum.enabled = true;
            btnAdd.isEnabled = !(value == curTotalNum);
            btnReduce.isEnabled = !(value == 1);
            buyPrice.text = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= GetPrice(value) ? GetPrice(value).ToString() : string.Format("[FF0000]{0}[-]", GetPrice(value));
        }
    }
    /// <summary>
    /// 加减选择
    /// </summary>
    public void SelectNum(int num)
    {
        // Moves the thumb to the fraction num/curTotalNum, e.g. 3 of 10 gives 0.3, before
        // SldSelectOne updates the labels and the price.
        sldNum.value = (float)num / curTotalNum;
        SldSelectOne(num);
    }
    private void OnBuyTimes(CrystalNetClient.NetworkPacket _msg)
    {
        // Reloads the counts after the purchase reply arrives, then closes the window.
        RefreshBuy();
        DoClose();
    }
}
