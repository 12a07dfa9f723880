using CrystalNetClient;
using UnityEngine;

/// <summary>
/// The card draw screen, opened once the draw info has arrived: the normal pool (gold) and the rare
/// pool (crystal), each drawn once or ten times at its RefRandomCard price; the rare pool's single
/// draw is free while the draw info (3/33) gives free draws. A draw's cards (3/34) show in
/// DivinationResultWindow, which draws again from the same pool.
/// </summary>
public class DivinationWindow : ScreenWindow<DivinationWindow>
{
    UILabel normalOnceCost;
    UILabel normalTenCost;
    UILabel rareOnceCost;
    UILabel rareTenCost;

    public DivinationWindow() : base(ToggleWindow.Plant)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        normalOnceCost = BindDraw("Container_Normal/Btn_DrawOnce", Singleton<LotteryMgr>.Instance.GoldDrawOnce);
        normalTenCost = BindDraw("Container_Normal/Btn_DrawTen", Singleton<LotteryMgr>.Instance.GoldDrawTenTimes);
        rareOnceCost = BindDraw("Container_Rare/Btn_DrawOnce", Singleton<LotteryMgr>.Instance.CrystalDrawOnce);
        rareTenCost = BindDraw("Container_Rare/Btn_DrawTen", Singleton<LotteryMgr>.Instance.CrystalDrawTenTimes);
    }

    UILabel BindDraw(string _button, EventDelegate.Callback _draw)
    {
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>(_button).onClick, _draw);
        return uiPrefab.GetChildControl<UILabel>(_button + "/Lbl_Cost");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 33, OnGetDrawInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 34, OnGetDrawCardResult);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 33, OnGetDrawInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 34, OnGetDrawCardResult);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshCosts();
    }

    public void OpenDivinationWindow()
    {
        OpenScreen();
    }

    void RefreshCosts()
    {
        LotteryMgr lottery = Singleton<LotteryMgr>.Instance;
        normalOnceCost.text = lottery.normalRandom.OneCost.ToString();
        normalTenCost.text = lottery.normalRandom.TenCost.ToString();
        rareOnceCost.text = lottery.rareFree ? GameMessage.GetLang("$Win_Divination_FreeTimes", lottery.divinationData.rareFreeTimes) : lottery.rareRandom.OneCost.ToString();
        rareTenCost.text = lottery.rareRandom.TenCost.ToString();
    }

    void OnGetDrawInfo(NetworkPacket _msg)
    {
        RefreshCosts();
    }

    void OnGetDrawCardResult(NetworkPacket _msg)
    {
        if (_msg.GetPacketData<c2g.S_DrawRandomCards.data>().res == core.ProtoEnum.GeneralErrorResult.Succe)
        {
            WindowManager.Instance.OpenAndRecordAllOpen<DivinationResultWindow>(BaseWindowWrapper<DivinationResultWindow>.instance);
            BaseWindowWrapper<DivinationResultWindow>.instance.PlayEffect();
        }
    }
}
