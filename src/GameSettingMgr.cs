using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The settings the server keeps for the client (sound, graphics, client data … by eGameSetting)
/// and the bag places bought (the buy-grid reply 11/6 counts them).
/// </summary>
public class GameSettingMgr : PluginSingleton<GameSettingMgr>
{
    /// <summary>
    /// The kinds of client data; the first three must start at 0 and be asked for in this order.
    /// </summary>
    public enum eGameSetting
    {
        SOUND_SETTING = 0,
        GRAPHIC_SETTING = 1,
        CLIENT_DATA = 2,
        ANDROID_GOOGLEPLAY_PAY = 3,
        Bag = 4
    }

    public int hasBuyCardLimitNum;
    public int hasBuyEquipLimitNum;
    public int hasBuyGemLimitNum;
    private readonly Dictionary<eGameSetting, string> clientData = new Dictionary<eGameSetting, string>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 3, S0b03_RequestClientData, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11, 6, S0b06_BuyGridLimit, true);
    }

    public void Release()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11, 3, S0b03_RequestClientData);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11, 6, S0b06_BuyGridLimit);
        clientData.Clear();
        hasBuyCardLimitNum = 0;
        hasBuyEquipLimitNum = 0;
        hasBuyGemLimitNum = 0;
    }

    public void SendRequestClientData(eGameSetting _type)
    {
        Session.session.Send(make_C0b03_RequestClientData.Make((int)_type));
    }

    public void SendUpdateClientData(eGameSetting _type, string _value)
    {
        clientData[_type] = _value;
        Session.session.Send(make_C0b04_UpdateClientData.Make((int)_type, _value));
    }

    public void Send_GetPlayerBorderList()
    {
        Session.session.Send(make_C0b05_GetPlayerBorderList.Make());
    }

    /// <summary>
    /// A kind of client data as the server keeps it; its reply also carries the places bought.
    /// </summary>
    private void S0b03_RequestClientData(NetworkPacket _msg)
    {
        S_RequestClientData.data data = _msg.GetPacketData<S_RequestClientData.data>();
        clientData[(eGameSetting)data.type] = data.value;
        hasBuyCardLimitNum = data.buyCardLimitNum;
        hasBuyEquipLimitNum = data.buyEquipLimitNum;
        hasBuyGemLimitNum = data.buyGemLimitNum;
    }

    private void S0b06_BuyGridLimit(NetworkPacket _msg)
    {
        S_BuyGridLimit.data data = _msg.GetPacketData<S_BuyGridLimit.data>();
        if (!data.success)
        {
            return;
        }
        switch (data.type)
        {
            case core.ProtoEnum.SettingType.CARD_LIMIT:
                hasBuyCardLimitNum++;
                break;
            case core.ProtoEnum.SettingType.EQUIP_LIMIT:
                hasBuyEquipLimitNum++;
                break;
            case core.ProtoEnum.SettingType.GEM_LIMIT:
                hasBuyGemLimitNum++;
                break;
        }
    }
}
