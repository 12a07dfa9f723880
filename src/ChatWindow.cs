using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat: the messages of one channel at a time (ChatMgr.chatLists), each channel in its own
/// list (a ChatGroup on the child "Group_" and the channel); the list follows new messages while
/// the window is open.
/// </summary>
public class ChatWindow : PopupWindow<ChatWindow>
{
    public core.ProtoEnum.ChatType chatType;

    readonly Dictionary<core.ProtoEnum.ChatType, ChatGroup> groups = new Dictionary<core.ProtoEnum.ChatType, ChatGroup>();
    UILabelEx privateTarget;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        privateTarget = uiPrefab.GetChildControl<UILabelEx>("Lbl_Target");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        EventDelegate.Add(WindowManager.Instance.onUpdate, FollowNewMessages);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshChatListView();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Remove(WindowManager.Instance.onUpdate, FollowNewMessages);
    }

    /// <summary>The list of the channel shown; the others are hidden.</summary>
    public ChatGroup GetCurrentGroup()
    {
        ChatGroup group;
        if (!groups.TryGetValue(chatType, out group))
        {
            group = new ChatGroup();
            group.InitGroup(uiPrefab.GetChildControl<Transform>("Group_" + chatType).gameObject);
            group.chatType = chatType;
            groups[chatType] = group;
        }
        foreach (ChatGroup each in groups.Values)
            each.parent.SetActive(each == group);
        return group;
    }

    /// <summary>Shows the messages of the channel that its list does not show yet.</summary>
    public void RefreshChatListView()
    {
        List<ChatInfo> messages;
        if (!Singleton<ChatMgr>.Instance.chatLists.TryGetValue(chatType, out messages))
            messages = new List<ChatInfo>();
        GetCurrentGroup().RefreshList(messages);
        Singleton<ChatMgr>.Instance.newChatCount = 0;
    }

    public void SwitchChatType(core.ProtoEnum.ChatType _type)
    {
        chatType = _type;
        privateTarget.text = string.Empty;
        if (hasOpen)
            RefreshChatListView();
    }

    /// <summary>The private channel, with the player named as the one to write to.</summary>
    public void SwitchToPrivateChat(string _name)
    {
        SwitchChatType(core.ProtoEnum.ChatType.Private);
        privateTarget.text = _name;
    }

    void FollowNewMessages()
    {
        if (Singleton<ChatMgr>.Instance.isNeedRefresh)
            RefreshChatListView();
    }
}
