/*
 * Lets the player type a gift code, submit it to the server and see the server's verdict. The
 * input's change callback copies the text into cdkey, the OK button sends it, and a packet handler
 * that is registered only while the window is open turns the reply's result code into a tip,
 * closing the window on success.
 */
#region Using Directives

using UnityEngine;
using CrystalNetClient;
using c2g;


#endregion



public class ExchangeCodeWindow : BaseWindowWrapper<ExchangeCodeWindow>
{
    private UIButton btnOK;
    private UIInputEx exchangeNum;
    private string cdkey;

    #region Interface Implements.

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Registering here and unregistering in OnPreClose with the same ids and callback limits
        // reply handling to when the window is open; if the two calls get out of step, a stale
        // handler outlives the window.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 
            1, OnExchangeResult, false);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11,
            1, OnExchangeResult);
    }
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnOK = uiPrefab.GetChildControl<UIButton>("Btn_OK");
        exchangeNum = uiPrefab.GetChildControl<UIInputEx>("Ipt_Input");

        EventDelegate.Set(btnOK.onClick, OnExchange);
        EventDelegate.Set(exchangeNum.onChange, InputExchangeNum);
    }

    #endregion

    void OnExchange()
    {
        // cdkey changes only through the input's change callback, so an untouched field leaves it
        // null and sending is blocked with a warning.
        if (string.IsNullOrEmpty(cdkey))
        {
            BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeWhite"));
            return;
        }

        // Nothing is awaited here; the result arrives later through OnExchangeResult.
        Launch.session.Send(make_C0b01_GiftExchange.Make(cdkey));
    }

    void InputExchangeNum()
    {
        cdkey = exchangeNum.value;
    }

    void OnExchangeResult(NetworkPacket msg)
    {
        S_GiftExchange.data data = msg.GetPacketData<S_GiftExchange.data>();
        int ret = (int)data.ret;

        // Only code 0 closes the window. Codes 2 to 6 show a warning and keep the window open for
        // another try, and any other code, such as 1, does nothing.
        switch (ret)
        {
            case 0: //礼品领取成功
                Close();
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeSuccess"));
                break;
            case 2:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeWrong"));
                break;
            case 3:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeAgain"));
                break;
            case 4:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeNoActivite"));
                break;
            case 5:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeOverTime"));
                break;
            case 6:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("WaringExchangeFinish"));
                break;
            default:
                break;
        }
    }
}
