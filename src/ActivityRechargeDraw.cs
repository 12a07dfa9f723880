/*
 * Runs a recharge lottery activity panel with a single-draw mode and a ten-draw mode. Refresh
 * reads the activity state and reward list from ActivityMgr and fills eight DrawItemGroup cells,
 * recording which cell holds each server grid. The Go button checks the limits and asks the server
 * for 1 or 10 draws. OnSubmitRechargeDraw maps the returned grids to cells. A single result plays
 * a coroutine wheel that slows onto the cell; several results play one effect and then show their
 * merged rewards. Each spin starts where the previous spin stopped, because drawStep is kept
 * between spins.
 */
using System.Collections;
using System.Collections.Generic;
using c2g;
using core;
using CrystalNetClient;
using UnityEngine;

public class ActivityRechargeDraw : ActivitySubWindow
{
    /// <summary>
    /// Module id used with message ids 51 to 54 to register this panel's network callbacks.
    /// </summary>
    private const ushort MSG_MODULE_ID = 12;

    private UILabelEx time;
    private GameObject maxTips;
    private UILabelEx remainCrystal;
    private UILabelEx ownDrawTimes;
    private UILabelEx drawExplain;
    private UILabelEx todaySurplus;
    private UIButton  begin;
    private UIToggle  toggleTen;
    private DrawItemGroup[] drawItemView = new DrawItemGroup[8];
    /// <summary>
    /// Maps a server grid number to the index of the cell that shows it. Refresh fills it, and
    /// OnSubmitRechargeDraw reads it to turn server grids into cell indices.
    /// </summary>
    private Dictionary<int, int> drawGrids = new Dictionary<int, int>();//<格子，服务器下标>

    /// <summary>
    /// Wheel position counter that only grows while spinning. The lit cell is drawStep % 8. After a
    /// spin it is reset to the stop cell, so the next spin starts from there.
    /// </summary>
    private int drawStep = 1;
    private int stopPosition = 1;
    /// <summary>
    /// Multiplier for the delay between wheel steps (0.05 * easeSpeed seconds), so a larger value
    /// means a slower wheel.
    /// </summary>
    private float easeSpeed = 10.0f;

    private UIButton btnRule;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        time = uiPrefab.GetChildControl<UILabelEx>("Information/Lbl_Time");
        maxTips = uiPrefab.GetChildControl<Transform>("Information/Lbl_MaxTip").gameObject;
        remainCrystal = uiPrefab.GetChildControl<UILabelEx>("Information/Lbl_SpendMore");
        ownDrawTimes = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
        drawExplain = uiPrefab.GetChildControl<UILabelEx>("Information/Lbl_Explain");
        todaySurplus = uiPrefab.GetChildControl<UILabelEx>("Information/Lbl_SurplusTime");
        toggleTen    = uiPrefab.GetChildControl<UIToggle>("Tge_High");
        EventDelegate.Add(toggleTen.onChange, CheckRechargeEnough);
        begin = uiPrefab.GetChildControl<UIButton>("Btn_Go");
        EventDelegate.Add(begin.onClick, BeginRechargeDraw);

        // Each of the eight cells is bound to prefab child Reward1 to Reward8 in order, so cell
        // index i matches RewardN with N = i + 1.
        for (int i = 0; i < drawItemView.Length; i++)
        {
            drawItemView[i] = new DrawItemGroup();
            string path = string.Format("Texture_Bg/Panel/Reward{0}", i + 1);
            drawItemView[i].InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
        }

        rewardPanel = uiPrefab.GetChildControl<UIPanel>("Texture_Bg/Panel");
        subUIPanels.Add(rewardPanel);
        subUIPanels.Add(rewardPanel);

        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        EventDelegate.Set(btnRule.onClick, OnRuleClick);
    }

    private void OnRuleClick()
    {
        BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.PayHelpText);
    }

    #region 基类
    /// <summary>
    /// Handlers registered here are removed in OnPreClose with the same ids and methods, so
    /// callbacks only reach this panel while it is open.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 51, OnGetRechargeLotteryPanel);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 52, OnSubmitRechargeDraw);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 53, OnUpdateRechargeLottery);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(MSG_MODULE_ID, 54, OnUpdateRechargeLotteryList);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 51, OnGetRechargeLotteryPanel);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 52, OnSubmitRechargeDraw);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 53, OnUpdateRechargeLottery);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(MSG_MODULE_ID, 54, OnUpdateRechargeLotteryList);

        // Stops the effect on every cell so nothing keeps playing after the panel closes.
        foreach (DrawItemGroup group in drawItemView)
        {
            group.StopEffect();
        }
    }

    protected override void Refresh()
    {
        base.Refresh();
        RLActivityInfo.data info = PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo;

        // Server times are in seconds and are multiplied by 1000 to get the milliseconds that
        // FromUTCByTimeZone takes.
        System.DateTime beginDt = TimeUtil.FromUTCByTimeZone(info.beginTime * 1000L);
        System.DateTime endDt = TimeUtil.FromUTCByTimeZone(info.endTime * 1000L);
        time.text = TimeUtil.GetActivityTime(beginDt, endDt);
        remainCrystal.text = GameMessage.GetLang("$Win_Act_BuyCrystalGetTime_BuyMore", info.needRecharge);
        ownDrawTimes.text = info.lotteryRemain.ToString();
        drawExplain.text = GameMessage.GetLang("$Win_Act_BuyCrystalGetTime_Explain", info.lotteryMax);
        // NGUI color tags: the used count turns red once it equals the daily maximum, and [-]
        // restores the previous color before the "/max" part. For example, 3 used of 5 gives
        // "[FEEA00]3[-][FEEA00]/5".
        string color = info.lotteryUsed == info.lotteryMax ? "[FF0000]" : "[FEEA00]";
        todaySurplus.text = color + string.Format("{0}[-][FEEA00]/{1}", info.lotteryUsed, info.lotteryMax);
        // The max-reached tip shows as soon as used plus remaining draws reach the maximum, even
        // before those draws are spent.
        maxTips.SetActive(info.lotteryUsed + info.lotteryRemain >= info.lotteryMax);

        int itemCount = PluginSingleton<ActivityMgr>.Instance.rechargeDrawList.Count;
        // List entry i fills cell i and records grid to i in drawGrids. Cells beyond the list
        // length keep whatever they showed before.
        for (int i = 0, count = itemCount; i < count; i++)
        {
            DrawItemInfo item = PluginSingleton<ActivityMgr>.Instance.rechargeDrawList[i];
            drawItemView[i].SetGroupValue(item.reward, false);
            drawItemView[i].SetDrawGrid(item.grid);
            drawItemView[i].UseItemTips(UIWidget.Pivot.Left);
            drawItemView[i].SetRareEffect(this);
            drawGrids[item.grid] = i;
        }
    }
    #endregion

    #region UI响应
    private void BeginRechargeDraw()
    {
        if (toggleTen.value)
        {
            BeginTenDraw();
        }
        else
        {
            BeginDraw();
        }
    }

    private void BeginDraw()
    {
        RLActivityInfo.data info = PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo;
        // The daily cap is checked before the remaining count, so a player at the cap sees the
        // limit message rather than the recharge prompt.
        if (info.lotteryUsed >= info.lotteryMax)
        {
            GameMessage.ShowMessage("RechargeDrawLimit");
            return;
        }
        if (info.lotteryRemain <= 0)
        {
            string content = string.Format(GameMessage.GetLang("LowRechargeDraw"), info.needRecharge);
            // Cancel does nothing, and the confirm button opens the recharge window. The request
            // is not sent in either case.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(content,
                                GameMessage.GetLang("Cancel"),
                                GameMessage.GetLang("GotoNow"),
                                UnityEngineExtends.DoNothing,
                                DefaultOpen.OpenRechargeWindow);
            return;
        }
        PluginSingleton<ActivityMgr>.Instance.Send_SubmitRechargeLottery(1);
    }

    private void BeginTenDraw()
    {
        // CheckRechargeEnough may switch the toggle off, and the ten-draw request is only sent if
        // it is still on afterwards.
        CheckRechargeEnough();
        if (toggleTen.value)
        {
            PluginSingleton<ActivityMgr>.Instance.Send_SubmitRechargeLottery(10);
        }
    }
    #endregion

    #region 转盘逻辑
    private void BeginRotate(int _stopPos)
    {
        stopPosition = _stopPos;
        easeSpeed = PluginSingleton<GeneralDefine>.Instance.BeginRotateSpeed;
        // The Go button stays disabled until DrawResult re-enables it, so a new draw cannot start
        // during a spin.
        begin.isEnabled = false;
        uiWindow.StartCoroutine(DrawRun());
    }

    private IEnumerator DrawRun()
    {
        UIEffectControl.Instance.ShadeNGUI(true);
        // Each pass waits, lights the cell at drawStep % 8, and then advances. Because the
        // lighting comes before TickAndCheck, the final lit cell is the one where the wheel stops.
        do
        {
            yield return new WaitForSeconds(0.05f * easeSpeed);
            int index = drawStep % 8;
            drawItemView[index].toggleView.value = true;
        }
        while (!TickAndCheck());

        yield return new WaitForSeconds(0.05f * easeSpeed);
        DrawResult(drawStep);
        UIEffectControl.Instance.ShadeNGUI(false);
    }

    //返回结束
    private bool TickAndCheck()
    {
        if (drawStep >= PluginSingleton<GeneralDefine>.Instance.RotateCount * 8 + stopPosition)
        {
            // Resets the counter to the stop cell so the next spin continues from the same cell
            // and its end threshold is counted from there.
            drawStep = stopPosition;
            return true;
        }
        if (drawStep >= PluginSingleton<GeneralDefine>.Instance.SlowCount * 8f + stopPosition)
        {
            easeSpeed += PluginSingleton<GeneralDefine>.Instance.SpeedUpSpeed;
            if (easeSpeed >= PluginSingleton<GeneralDefine>.Instance.SlowestRotateSpeed)
            {
                easeSpeed = PluginSingleton<GeneralDefine>.Instance.SlowestRotateSpeed;
            }
        }
        else
        {
            easeSpeed -= PluginSingleton<GeneralDefine>.Instance.SlowDownSpeed;
            if (easeSpeed <= PluginSingleton<GeneralDefine>.Instance.FastestRotateSpeed)
            {
                easeSpeed = PluginSingleton<GeneralDefine>.Instance.FastestRotateSpeed;
            }
        }
        drawStep++;
        return false;
    }

    /// <summary>
    /// num is a cell index, which is the stop cell after a spin. The reward shown is that cell's
    /// item data.
    /// </summary>
    private void DrawResult(int num)
    {
        begin.isEnabled = true;
        BaseWindowWrapper<GetRewardWindow>.Open();
        BaseWindowWrapper<GetRewardWindow>.instance.SetData(new RewardStruct[]{drawItemView[num].itemData});
    }

    /// <summary>
    /// Merges the rewards of several drawn cells by UniformID and adds their counts. For example,
    /// if cells 3, 3 and 5 hold 10 of item A and 2 of item B, the window gets 20 of A and 2 of B.
    /// It also removes the shade set in OnSubmitRechargeDraw and re-enables the Go button.
    /// </summary>
    private void DrawResult(int[] nums)
    {
        List<RewardStruct> rewards = new List<RewardStruct>();
        Dictionary<int, int> temp = new Dictionary<int, int>();
        for (int i = 0; i < nums.Length; i++)
        {
            RewardStruct itemdata = drawItemView[nums[i]].itemData;
            if (temp.ContainsKey(itemdata.UniformID))
            {
                temp[itemdata.UniformID] += itemdata.count;
            }
            else
            {
                temp[itemdata.UniformID] = itemdata.count;
            }
        }

        foreach (int id in temp.Keys)
        {
            RefUniformItem uniform = RefUniformItem.GetRef(id);
            RewardStruct item = new RewardStruct(uniform, temp[id]);
            rewards.Add(item);
        }

        UIEffectControl.Instance.ShadeNGUI(false);
        begin.isEnabled = true;
        BaseWindowWrapper<GetRewardWindow>.Open();
        BaseWindowWrapper<GetRewardWindow>.instance.SetData(rewards);
    }
    #endregion

    #region 协议回调
    private void OnGetRechargeLotteryPanel(NetworkPacket _msg)
    {
        Refresh();
    }

    private void OnSubmitRechargeDraw(NetworkPacket _msg)
    {
        S_SubmitRechargeLottery.data data = _msg.GetPacketData<S_SubmitRechargeLottery.data>();
        switch (data.ret)
        {
            case core.ProtoEnum.GeneralErrorResult.GEC_SUCCESS:
                // Each server grid is replaced by the cell index recorded in drawGrids during
                // Refresh.
                int[] tempGrids = new int[data.grids.Count];
                for (int i = 0; i < data.grids.Count; i++)
                {
                    tempGrids[i] = drawGrids[data.grids[i]];
                }

                // Multi-draw results skip the wheel and play one effect on the reward panel. The
                // merged reward window opens when the effect finishes.
                if (data.grids.Count > 1)
                {
                    UIEffectControl.Instance.ShadeNGUI(true);
                    //最后一圈+烟花
                    UINormalEffect effect = UINormalEffect.BeginEffect(this, "UI_Treasure_6", rewardPanel.gameObject, 0.0f, 1.0f, true);
                    EventDelegate.Add(effect.OnFinished, () => { DrawResult(tempGrids); });
                }
                else
                {
                    BeginRotate(tempGrids[0]); //转盘
                }
                break;
            default:
                // Any non-success result is shown as a message keyed by the enum name.
                GameMessage.ShowMessage(data.ret.ToString());
                break;
        }
    }

    private void OnUpdateRechargeLottery(NetworkPacket _msg)
    {
        Refresh();//充值后台发协议刷新
    }

    private void OnUpdateRechargeLotteryList(NetworkPacket _msg)
    {
        Refresh();//充值后台发协议刷新
    }
    #endregion

    /// <summary>
    /// Called both by the toggle's onChange and before a ten-draw. Ten-draw mode needs room for 10
    /// more draws under the daily cap and at least 10 remaining draws. If either check fails, the
    /// toggle is switched back off, and a shortage of remaining draws also opens the recharge
    /// prompt.
    /// </summary>
    private void CheckRechargeEnough()
    {

        if (toggleTen.value)
        {
            RLActivityInfo.data info = PluginSingleton<ActivityMgr>.Instance.rechargeDrawInfo;
            if (info.lotteryUsed + 10 > info.lotteryMax)
            {
                GameMessage.ShowMessage("RechargeTenDrawLimit");
                toggleTen.value = false;
                return;
            }

            if (info.lotteryRemain < 10)
            {
                string content = string.Format(GameMessage.GetLang("LowRechargeTenDraw"));
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(content,
                                    GameMessage.GetLang("Cancel"),
                                    GameMessage.GetLang("GotoNow"),
                                    UnityEngineExtends.DoNothing,
                                    DefaultOpen.OpenRechargeWindow);
                toggleTen.value = false;
            }
        }
    }
}

//一次性充值翻倍抽卡物品组
public class DrawItemGroup : ItemGroup
{
    /// <summary>
    /// Highlight toggle that the wheel turns on when it passes this cell. instantTween makes it
    /// switch without a fade.
    /// </summary>
    public UIToggle toggleView;
    /// <summary>
    /// Server grid number shown by this cell, set from the reward list in Refresh.
    /// </summary>
    public int drawGrid;
    public UISprite qualityFlag;
    private Color origC;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        toggleView = parent.GetChildControl<UIToggle>("Spt_Light");
        toggleView.instantTween = true;
        qualityFlag = parent.GetChildControl<UISprite>("Spt_Circle");
        // Keeps the prefab's circle color so that quality 1 rewards can return to it after a cell
        // showed another quality.
        origC = qualityFlag.color;
    }

    public override void SetGroupValue(RewardStruct _struct, bool isShowX)
    {
        base.SetGroupValue(_struct, isShowX);
        // Quality 0 hides the circle. Quality 1 uses the original color, and every other quality
        // uses the configured quality color.
        qualityFlag.gameObject.SetActive(_struct.quality != 0);
        if (_struct.quality == 1)
        {
            qualityFlag.color = origC;
        }
        else
        {
            qualityFlag.color = PluginSingleton<GeneralDefine>.Instance.GetQualityColor(_struct.quality);
        }
    }

    public void SetDrawGrid(int _grid)
    {
        drawGrid = _grid;
    }

    protected override void SetIcon(PrizeType _type, int _id)
    {
        base.SetIcon(_type, _id);
        // Chip rewards use the Advanced sprite type and a 0.75 scale for the icon and quality
        // frame, and the quality frame is shown only for chips. Other rewards use Sliced sprites
        // at full scale.
        itemSprite.type = isChip ? UIBasicSprite.Type.Advanced : UIBasicSprite.Type.Sliced;
        if (itemBg != null)
        {
            itemBg.type = isChip ? UIBasicSprite.Type.Advanced : UIBasicSprite.Type.Sliced;
        }

        itemQuality.gameObject.SetActive(isChip);
        itemQuality.gameObject.transform.localScale = isChip ?
                            new Vector3(0.75f, 0.75f, 0.75f) : new Vector3(1.0f, 1.0f, 1.0f);
        itemSprite.gameObject.transform.localScale = isChip ?
                            new Vector3(0.75f, 0.75f, 0.75f) : new Vector3(1.0f, 1.0f, 1.0f);
        
    }

    public void SetRareEffect(BaseWindow window)
    {
        // Cards and chips are resolved to their card data, and the rare effect plays when the
        // card's second StarLevel entry is 7. A card or chip that fails this check calls neither
        // PlayRareEffect nor StopRareEffect. Other rewards play the effect at quality 5 and stop
        // it otherwise.
        if (itemData.ItemType == PrizeType.Card ||
            itemData.ItemType == PrizeType.ePrizeType_Chip)
        {
            RefCard card = null;
            if (itemData.ItemType == PrizeType.Card)
            {
                card = RefCard.GetCardData(itemData.ItemID);
            }
            else
            {
                RefCardChip cardChip = RefCardChip.GetRefCardChip(itemData.ItemID);
                if (cardChip != null)
                {
                    card = RefCard.GetCardData(cardChip.CardID);
                }
            }
            if (card != null && card.StarLevel.Count >= 2 && card.StarLevel[1] == 7)
            {
                PlayRareEffect(window);
            }
        }
        else if (itemData.quality == 5)
        {
            PlayRareEffect(window);
        }
        else
        {
            StopRareEffect();
        }
    }

    public void PlayRareEffect(BaseWindow window)
    {
        UIWidgetEffect.BeginEffect(window, "UI_Card_TopArticle", parent);
    }
    public void StopRareEffect()
    {
        UIWidgetEffect.StopEffect(parent);
    }
}
