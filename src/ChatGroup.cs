/*
 * Keeps a scrolling NGUI table of chat bubbles in step with a list of ChatInfo records, cloning
 * one of two hidden templates per message depending on whether the local player sent it.
 * RefreshList trims the items the ChatMgr singleton marks for removal from the front, then appends
 * only the records past the current item count, while AddChatList appends a single live message.
 * The _isChatRefresh flag is turned off when the user drags the view, and it stops both paths from
 * adding items or jumping to the bottom; Btn_More is shown instead until ChatRefreshMore turns
 * following back on. Table repositioning calls ScrollToEnd through onReposition unless RefreshView
 * clears it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using core;

public class ChatGroup : UIGroup
{
    public UIPanel chatPanel;

    public UITable chatTable;
    public UIScrollView chatScrollView;
    private GameObject chatUITemplateForOther;
    private GameObject chatUITemplateForMe;
    private UIScrollBar scrollbar;
    public UIButtonEx Btn_More;
    public List<ChatItem> chatUIList = new List<ChatItem>();
    /// <summary>
    /// True while the view follows new messages; dragging clears it, and ChatRefreshMore or a
    /// forced refresh sets it again.
    /// </summary>
    public bool _isChatRefresh = true;
    public core.ProtoEnum.ChatType chatType;
    /// <summary>
    /// Name of the newest item's GameObject, compared with the key passed to RefreshView.
    /// </summary>
    public string lastKey = string.Empty;
    public 	bool isNeedRefresh = false;//是否需要强制刷新
    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);

        chatUIList.Clear();

        chatPanel = UnityEngineExtends.GetChildControl<UIPanel>(_parent, "UISv_Chat/Panel");
        chatTable = chatPanel.gameObject.GetComponentInChildrenFast<UITable>();
        chatScrollView = chatPanel.gameObject.GetComponentInChildrenFast<UIScrollView>();
        scrollbar = _parent.GetChildControl<UIScrollBar>("UISv_Chat/Prefab_ScrollBar");
        chatScrollView.verticalScrollBar = scrollbar;

        if ( chatTable !=  null )
        {
            chatTable.sorting = UITable.Sorting.Custom;
            chatTable.onReposition = ScrollToEnd;
        }
        chatUITemplateForOther = chatPanel.gameObject.GetChildControl<Transform>("Prefab_Chat").gameObject;
        // Templates are hidden so only their clones appear as messages; AddChatItem activates each
        // clone.
        chatUITemplateForOther.SetActive(false);

        chatUITemplateForMe = chatPanel.gameObject.GetChildControl<Transform>("Prefab_Me").gameObject;
        Btn_More = _parent.gameObject.GetChildControl<UIButtonEx>("UISv_Chat/Btn_More");

        chatUITemplateForMe.SetActive(false);

        // Ending a drag stops auto-follow, so later messages wait until the user presses Btn_More.
        chatScrollView.onDragFinished = SetRefreshactive;

        EventDelegate.Set(Btn_More.onClick, ChatRefreshMore);

        _isChatRefresh = true;
    }


    public bool isChatRefresh()
    {
        // Dragging latches the flag off; nothing in this method turns it back on.
        if (chatScrollView.isDragging)
        {
             _isChatRefresh = false;
         
        }

        return _isChatRefresh;
    }

    public void SetRefreshactive()
    {
        _isChatRefresh = false;
    }

    public void ChatRefreshMore()
    {
        Btn_More.gameObject.SetActive(false);
        _isChatRefresh = true;
        BaseWindowWrapper<ChatWindow>.instance.RefreshChatListView();
    }

    private ChatItem AddChatItem(ChatInfo chatInfo)
    {
        GameObject go;
        if (chatInfo.IsSelf())
        {
            go = NGUITools.AddChild(chatTable.gameObject, chatUITemplateForMe);
        }
        else
        {
            go = NGUITools.AddChild(chatTable.gameObject, chatUITemplateForOther);
        }

        // Each bubble gets a drag forwarder so dragging over a message scrolls the whole view.
        NGUITools.AddMissingComponent<UIDragScrollView>(go);
        go.SetActive(true);
        // Zero-padded to 11 digits, so a send time of 12345 becomes 00000012345; this name also
        // becomes lastKey.
        go.name = chatInfo.sendTime.ToString("D11");
        ChatItem chatItem = new ChatItem();
        chatItem.InitGroup(go);
        chatItem.Show(true);

        chatItem.SetGroupValue(chatInfo);
     
        lastKey = go.name;
        return chatItem;
    }

    public void RefreshList(List<ChatInfo> chatInfoList)
    {
        // A forced refresh runs even while the user has scrolled away; SetChatBtnActive runs
        // before the flag is reset, so it still sees isNeedRefresh true and hides the button.
        if (isNeedRefresh)
        {
            SetChatBtnActive();
            _isChatRefresh = true;
            isNeedRefresh = false;
        }
        else if (!isChatRefresh())
        {
            return;
        }
        Singleton<ChatMgr>.Instance.isNeedRefresh = false;
        chatScrollView.ResetPosition();

        int count = chatUIList.Count;
        // Removes the first needRemoveCount items, walking backwards so earlier indices stay
        // valid, and skips indices past the list. For example, 10 items with needRemoveCount 3
        // removes indices 2, 1 and 0, leaving 7.
        for ( int i = Singleton<ChatMgr>.Instance.needRemoveCount - 1; i >= 0; --i )
        {
            if (count - 1 < i)
                continue;

            chatUIList[i].parent.gameObject.Destroy();
            chatUIList.RemoveAt(i);
            --count;
        }

        Singleton<ChatMgr>.Instance.needRemoveCount = 0;

        // Only records beyond the surviving item count are built, so chatInfoList is taken to hold
        // the kept messages first; with 7 items and 12 records, indices 7 to 11 are added.
        for (int i = count, length = chatInfoList.Count; i < length; ++i )
        {
            ChatInfo chatInfo = chatInfoList[i];

            chatUIList.Add(AddChatItem(chatInfo));
            if (i == length - 1)
            {
                lastKey = chatUIList[i].parent.name;
            }

        }

        RefreshViewToEnd();

        ScrollToEnd();
    }

    public void RefreshView(string key = "")
    {
        // Scrolls to the bottom only when the changed item is the newest one; any other key
        // repositions in place.
        if (!string.IsNullOrEmpty(lastKey) && lastKey.Equals(key))
        {
            RefreshViewToEnd();
        }
        else
        {
            // Clearing the callback stops the reposition from jumping to the end; it stays null
            // until RefreshViewToEnd sets it again.
            chatTable.onReposition = null;
            chatTable.repositionNow = true;
        }
    }

    public void RefreshViewToEnd()
    {
        chatTable.onReposition = ScrollToEnd;
        chatTable.repositionNow = true;
    }

    public void AddChatList(ChatInfo _chatInfo)
    {
        // Messages for a channel other than the one the window shows are dropped.
        if (chatType != BaseWindowWrapper<ChatWindow>.instance.chatType)
        {
            return;
        }
        // Updated before the follow check so the button appears even when the message is not
        // added.
        SetChatBtnActive();

        if (!isChatRefresh()) { return; }

        chatScrollView.ResetPosition();
        chatUIList.Add(AddChatItem(_chatInfo));
        chatTable.repositionNow = true;
        ScrollToEnd();
       
    }

    private void ScrollToEnd()
    {
        // A vertical scrollbar value of 1 is the bottom, and UpdatePosition moves the view to
        // match.
        scrollbar.value = 1f;
        chatScrollView.UpdatePosition();
    }

    public void SetChatBtnActive()
    {
        if (!isChatRefresh())
        {
            // With the jpWorldChannel flag, the button shows only when ChatMgr reports pending
            // messages; without it, the button shows whenever following is off.
            if(PluginSingleton<VersionMgr>.Instance.jpWorldChannel)
            {
                if (Singleton<ChatMgr>.Instance.isNeedRefresh)
                {
                    Btn_More.gameObject.SetActive(true);
                }
                else
                {
                    Btn_More.gameObject.SetActive(false);
                }
            }
            else
            {
                Btn_More.gameObject.SetActive(true);
            }
        }
        // Hides the button again whenever following is on or a forced refresh is pending.
        if (isChatRefresh() || isNeedRefresh)
        {
            Btn_More.gameObject.SetActive(false);
        }
    }
}
