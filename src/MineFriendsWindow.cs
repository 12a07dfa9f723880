/*
 * Lists the friends whose mines can be visited. Opening registers the friend-list reply handler
 * and sends the request. The reply rebuilds the rows from AdventureMineMgr.mineFriends. Closing
 * removes the handler and the return-key hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MineFriendsWindow : BaseWindowWrapper<MineFriendsWindow>
{
    private UIButton close;

    private UIPanel panel;
    private UITable table;
    private GameObject prefabTemp;
    private UIScrollView scroll;
    private UILabelEx restDesc;

    /// <summary>
    /// Row pool kept across openings; rows are only ever added, and surplus ones are hidden.
    /// </summary>
    private List<MineFriendGroup> mineFriendGroups = new List<MineFriendGroup>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        close = uiPrefab.GetChildControl<UIButton>("Btn_Out");
        EventDelegate.Set(close.onClick, DoClose);

        panel = uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel");
        table = uiPrefab.GetChildControl<UITable>("UISv_RankList/Panel/UIGuildGrid");
        prefabTemp = uiPrefab.GetChildControl<Transform>("UISv_RankList/Group_Player").gameObject;
        scroll = uiPrefab.GetChildControl<UIScrollView>("UISv_RankList/Panel");
        restDesc = uiPrefab.GetChildControl<UILabelEx>("Spt_Bg/Spt_LeftBg/Lbl_NewName");

        subUIPanels.Add(panel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Registered before the request below is sent, so the reply already has a handler when it
        // arrives.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 30, S201e_MineCave_FriendListe, false);
        EventDelegate.Add(Launch.OnClickReturn, DoClose);
        PluginSingleton<AdventureMineMgr>.Instance.C201e_MineCave_FriendList();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 30, S201e_MineCave_FriendListe);
        EventDelegate.Remove(Launch.OnClickReturn, DoClose);
    }

    void RefreshRewardView()
    {
        for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.mineFriends.Count; i++)
        {
            // New rows are cloned from the template under the table. E.g. a first list of 5
            // creates 5 rows; a later list of 3 reuses rows 0–2 and hides rows 3 and 4.
            if (i >= mineFriendGroups.Count)
            {
                GameObject tmpObj = NGUITools.AddChild(table.gameObject, prefabTemp);
                MineFriendGroup mineFriend = new MineFriendGroup();
                mineFriend.InitGroup(tmpObj);
                mineFriendGroups.Add(mineFriend);
            }
            mineFriendGroups[i].SetGroupValue(PluginSingleton<AdventureMineMgr>.Instance.mineFriends[i]);
            mineFriendGroups[i].parent.SetActive(true);
        }
        for (int i = PluginSingleton<AdventureMineMgr>.Instance.mineFriends.Count; i < mineFriendGroups.Count; i++)
        {
            mineFriendGroups[i].parent.SetActive(false);
        }

        // Lays out the visible rows and moves the scroll view back to its start after the list
        // size changed.
        table.Reposition();
        scroll.ResetPosition();
        // Shows the remaining exploration count next to the list.
        restDesc.text = GameMessage.GetLang("SecretMineRewardTip", PluginSingleton<AdventureMineMgr>.Instance.canExploreTimes);
    }
    /// <summary>
    /// 接收好友协议
    /// </summary>
    private void S201e_MineCave_FriendListe(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshRewardView();
    }
}
