using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The element levels (5/96): the elements open today, the element of the running element
/// activity (null when none runs) and the tries left today.
/// </summary>
public class ElementLevelMgr : Singleton<ElementLevelMgr>
{
    public List<ElementType> elements = new List<ElementType>();
    public S_QueryElemLevelInfo.ActivityInfo elementActivityInfo;
    public int TotalLeftCount;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 96, S0560_QueryElemLevelInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 96, S0560_QueryElemLevelInfo);
        elements.Clear();
        elementActivityInfo = null;
        TotalLeftCount = 0;
    }

    public void Send_C0560_QueryElemLevelInfo()
    {
        Session.session.Send(make_C0560_QueryElemLevelInfo.Make());
    }

    private void S0560_QueryElemLevelInfo(NetworkPacket _msg)
    {
        S_QueryElemLevelInfo.data data = _msg.GetPacketData<S_QueryElemLevelInfo.data>();
        elements.Clear();
        foreach (int element in data.elements)
        {
            elements.Add((ElementType)element);
        }
        elementActivityInfo = data.activityInfo;
        TotalLeftCount = data.leftCount;
    }
}
