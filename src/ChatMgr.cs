using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The chat channels: the messages of each channel (at most MaxChatCount, the oldest dropped
/// first), from the history replies and the pushed new messages (14/4; 14/0 and 14/1 are the cheer slots). A new message sets
/// isNeedRefresh and counts in GetNewChatCount until the chat window has shown it; needRemoveCount
/// tells the open list how many of its oldest rows were dropped.
/// </summary>
public class ChatMgr : Singleton<ChatMgr>
{
    public const int MaxChatCount = 50;

    public Dictionary<core.ProtoEnum.ChatType, List<ChatInfo>> chatLists = new Dictionary<core.ProtoEnum.ChatType, List<ChatInfo>>();
    //聊天界面需要刷新
    public bool isNeedRefresh = false;
    //聊天界面需要删除的最旧的条数
    public int needRemoveCount = 0;
    //未读的新消息数, the chat window sets it back to 0 when it shows them
    public int newChatCount = 0;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 4, S0e01_ChatMessage, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 2, S0e02_RequirePrivateHistory, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 3, S0e03_GetLatestChatMsg, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 4, S0e01_ChatMessage);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 2, S0e02_RequirePrivateHistory);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 3, S0e03_GetLatestChatMsg);
    }

    /// <summary>
    /// Forgets every channel, on logout.
    /// </summary>
    public void ClearChatData()
    {
        chatLists.Clear();
        isNeedRefresh = false;
        needRemoveCount = 0;
        newChatCount = 0;
    }

    public int GetNewChatCount()
    {
        return newChatCount;
    }

    public void Send_RequirePrivateHistory()
    {
        Session.session.Send(make_C0e02_RequirePrivateHistory.Make());
    }

    public void Send_GetLatestChatMsg()
    {
        Session.session.Send(make_C0e03_GetLatestChatMsg.Make());
    }

    private void S0e01_ChatMessage(NetworkPacket _msg)
    {
        core.ChatMsg.data data = _msg.GetPacketData<core.ChatMsg.data>();
        ChatInfo info = new ChatInfo(data);
        AddChat(info);
        if (!info.IsSelf())
            ++newChatCount;
    }

    private void S0e02_RequirePrivateHistory(NetworkPacket _msg)
    {
        AddHistory(_msg.GetPacketData<c2g.S_RequirePrivateHistory.data>().msgs);
    }

    private void S0e03_GetLatestChatMsg(NetworkPacket _msg)
    {
        AddHistory(_msg.GetPacketData<c2g.S_GetLatestChatMsg.data>().msgs);
    }

    private void AddHistory(List<core.ChatMsg.data> _msgs)
    {
        foreach (core.ChatMsg.data msg in _msgs)
        {
            AddChat(new ChatInfo(msg));
        }
    }

    private void AddChat(ChatInfo _info)
    {
        List<ChatInfo> list;
        if (!chatLists.TryGetValue(_info.chatType, out list))
        {
            list = new List<ChatInfo>();
            chatLists[_info.chatType] = list;
        }
        list.Add(_info);
        if (list.Count > MaxChatCount)
        {
            list.RemoveAt(0);
            ++needRemoveCount;
        }
        isNeedRefresh = true;
    }
}
