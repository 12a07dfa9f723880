/*
 * Holds the friend list and the friend-request list that the 9/1 and 9/2 replies bring, after
 * Send_FriendList or Send_FriendRequestList asks for them. Each reply swaps in the reply's own
 * list and then sends WinMsg FRIEND_CAHNGE, so open windows redraw from these fields. Clear
 * unregisters both handlers and empties the lists, and Init must run again before any more replies
 * are taken.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The player's friends (9/x): the friend list and the pending friend requests, and the KaKao
/// invite state. Each list reply tells the windows by WinMsg FRIEND_CAHNGE.
/// </summary>
public class FriendMgr : PluginSingleton<FriendMgr>
{
    public List<core.FriendInfo.data> friendList = new List<core.FriendInfo.data>();
    public List<core.FriendInfo.data> friendReqList = new List<core.FriendInfo.data>();
    public KaKaoInviteInfo kakaoInviteInfo = new KaKaoInviteInfo();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(9, 1, S0901_FriendList, true);
        handler.RegisterHandler(9, 2, S0902_FriendRequestList, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(9, 1, S0901_FriendList);
        handler.UnregisterHandler(9, 2, S0902_FriendRequestList);
        friendList.Clear();
        friendReqList.Clear();
    }

    public void Send_FriendList() { Session.session.Send(make_C0901_FriendList.Make()); }
    public void Send_FriendRequestList() { Session.session.Send(make_C0902_FriendRequestList.Make()); }
    public void Send_RequestAddFriend(string _name) { Session.session.Send(make_C0903_RequestAddFriend.Make(_name)); }

    /// <summary>
    /// Searches friendList by cid, one entry at a time. Before the first 9/1 reply the list is
    /// empty, so this returns false for everyone.
    /// </summary>
    public bool IsFriend(long _cid)
    {
        return friendList.Exists(f => f.cid == _cid);
    }

    private void S0901_FriendList(NetworkPacket _msg)
    {
        // The list object itself is replaced, so code that still holds the old list keeps seeing
        // the old entries.
        friendList = _msg.GetPacketData<c2g.S_FriendList.data>().friends;
        WinMsg.SendMsg(WinMsgType.FRIEND_CAHNGE);
    }

    private void S0902_FriendRequestList(NetworkPacket _msg)
    {
        // The same swap-and-notify applies to requests; both replies send the same message, so a
        // listener cannot tell which list changed.
        friendReqList = _msg.GetPacketData<c2g.S_FriendRequestList.data>().requests;
        WinMsg.SendMsg(WinMsgType.FRIEND_CAHNGE);
    }
}
