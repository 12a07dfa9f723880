/*
 * Sends one request per recycle action and handles the replies for as long as the handlers from
 * Init stay registered; Clear removes the same five. Both reply handlers end in RefreshTab, which
 * redraws one group of RecyleWindow.
 */
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The recycle requests: a sell, melt, recast or break (8/16, 8/18, 8/19, 8/20, replied with the
/// SellResultData) or a merge (8/17, replied with S_CompositeItem); each reply opens the success
/// window and makes the tab's list again.
/// </summary>
public class RecyleMgr : Singleton<RecyleMgr>
{
    public void Init()
    {
        // Four reply ids share one handler, because their replies carry the same SellResultData.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 16, S0810_Recyle, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 18, S0810_Recyle, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 19, S0810_Recyle, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 20, S0810_Recyle, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 17, S0811_CompositeItem, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 16, S0810_Recyle);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 18, S0810_Recyle);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 19, S0810_Recyle);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 20, S0810_Recyle);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 17, S0811_CompositeItem);
    }

    public void Send_Recyle(Recyle_Type _type, List<RecyleItemData> _items)
    {
        // Two lists in the same order as _items, so index i of each list describes one item.
        List<int> itemTypes = _items.ConvertAll(item => (int)item.itemType);
        List<long> ids = _items.ConvertAll(item => item.id);
        // Any other type value falls through and sends nothing.
        switch (_type)
        {
            case Recyle_Type.Melt:
                Session.session.Send(make_C0812_RecyleMelt.Make(itemTypes, ids));
                break;
            case Recyle_Type.Recast:
                Session.session.Send(make_C0813_RecyleRecast.Make(itemTypes, ids));
                break;
            case Recyle_Type.Sell:
                Session.session.Send(make_C0810_RecyleSell.Make(itemTypes, ids));
                break;
            case Recyle_Type.Merge:
                Session.session.Send(make_C0811_CompositeItem.Make(itemTypes, ids));
                break;
            case Recyle_Type.Break:
                Session.session.Send(make_C0814_RecyleBreak.Make(itemTypes, ids));
                break;
        }
    }

    private void S0810_Recyle(NetworkPacket _msg)
    {
        SellResultData data = _msg.GetPacketData<SellResultData>();
        BaseWindowWrapper<RecyleSuccessWindow>.instance.OpenSuccessWindow(data);
        // The tab is chosen by the type the reply carries, not by what was sent.
        RefreshTab(data.type);
    }

    private void S0811_CompositeItem(NetworkPacket _msg)
    {
        // A merge reply has its own data type and its own result window, and always redraws the
        // merge tab.
        BaseWindowWrapper<RecyleSuccessWindow>.instance.OpenMergeResultWindow(_msg.GetPacketData<S_CompositeItem.data>());
        RefreshTab(Recyle_Type.Merge);
    }

    private static void RefreshTab(Recyle_Type _type)
    {
        RecyleWindow window = BaseWindowWrapper<RecyleWindow>.instance;
        RecyleBaseGroup[] groups = { window.meltGroup, window.recastGroup, window.sellGroup, window.mergeGroup, window.breakGroup };
        // The array order has to follow Recyle_Type's numbering from 1: a type whose value is 1
        // redraws meltGroup, and 5 redraws breakGroup. A value outside 1 to 5 throws.
        groups[(int)_type - 1].Refresh();
    }
}
