/*
 * Shows another player's arena profile and defence team without letting it be edited. OpenWnd
 * stores the data and opens this window together with the resource bar. The handler for
 * QueryArenaTeamInfo replies is registered in OnPreOpen and removed in OnPreClose. OnOpen and
 * every successful reply redraw everything from the stored data. OnClose clears the avatars and
 * returns pooled card views to CardPoolManager.
 */
using System.Collections.Generic;
using UnityEngine;
using c2g;
using System;

public class BalanceArenaOtherTeamWindow : BaseWindowWrapper<BalanceArenaOtherTeamWindow>
{
    private UILabelEx rankGrade;
    private UILabelEx lblWinPre;
    private UILabel lblServer;
    private UITexture texBg;
    private BalanceArenaInfo data;

    private UIPlayerGroup playerGroup = new UIPlayerGroup();

    /// <summary>
    /// Anchor transforms for the eight team slots, matching Spt_TeamMember1 to Spt_TeamMember8.
    /// </summary>
    private List<Transform> battlePos = new List<Transform>(new Transform[8]);

    /// <summary>
    /// Pooled card views per slot. They are created on demand and are null while a slot is empty.
    /// </summary>
    private List<UITeamCardGroup> battleTeam = new List<UITeamCardGroup>(new UITeamCardGroup[8]);
    /// <summary>
    /// Avatars 0-3 show the battle cards, and avatar 4 shows one reserve card.
    /// </summary>
    private List<ViewAvatarGroup> roleArray = new List<ViewAvatarGroup>(new ViewAvatarGroup[5]);

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Upper_BGone/Prefab_PlayerGroup").gameObject);
        rankGrade = uiPrefab.GetChildControl<UILabelEx>("Upper_BGone/Lbl_Rank");
        lblWinPre = uiPrefab.GetChildControl<UILabelEx>("Upper_BGone/Lbl_WinPre");
        lblServer = uiPrefab.GetChildControl<UILabel>("Upper_BGone/Lbl_Sever");
        texBg = uiPrefab.GetChildControl<UITexture>("Texture_Bg");

        if (texBg != null)
        {
            texBg.mainTexture = CityStaticObjects.fakeTexture;
        }

        // Open-level labels are hidden for all eight slots.
        for (int i = 0; i != battleTeam.Count; i++)
        {
            var battle = string.Format("Team/Spt_TeamMember{0}", i + 1);
            battlePos[i] = uiPrefab.GetChildControl<Transform>(battle);

            battle = string.Format("Team/Spt_TeamMember{0}/Lbl_OpenLevel", i + 1);
            var openLevel = uiPrefab.GetChildControl<UILabelEx>(battle);
            openLevel.gameObject.SetActive(false);
        }
        for (int i = 0; i < roleArray.Count; i++)
        {
            roleArray[i] = new ViewAvatarGroup();
            string item = string.Format("TeamRoleInfo_{0}", i);
            roleArray[i].InitGroup(uiPrefab.GetChildControl<Transform>(item).gameObject);
            roleArray[i].SetCardGroupValue(null);
        }
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.BalanceOtherTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)E2C_ArenaS2c.MsgId, (ushort)E2C_ArenaS2c.SubId.QueryArenaTeamInfo, OnGetOtherPlayerInfo);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)E2C_ArenaS2c.MsgId, (ushort)E2C_ArenaS2c.SubId.QueryArenaTeamInfo, OnGetOtherPlayerInfo);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWnd();
    }

    protected override void OnClose()
    {
        base.OnClose();
        ClearUI();
    }

    private void ClearUI()
    {
        for (int j = 0; j < roleArray.Count; j++)
        {
            roleArray[j].SetCardGroupValue(null);
        }
        for (int i = 0; i < 8; i++)
        {
            if (battleTeam[i] != null)
            {
                battleTeam[i].SetCardGroupValue(null);
                // The pooled object is returned and the slot is nulled, so RefreshTeamView
                // requests a fresh one next time.
                Singleton<CardPoolManager>.Instance.Recycle(battleTeam[i].parent);
                battleTeam[i] = null;
            }
        }
    }
    /// <summary>
    /// 外部打开内部只保留本窗体
    /// </summary>
    /// <param name="_data"></param>
    public void OpenWnd(BalanceArenaInfo _data)
    {
        // A null argument is ignored and the window is not opened.
        if (_data == null)
            return;

        data = _data;
        WindowManager.Instance.OpenAndRecordAllOpen<BalanceArenaOtherTeamWindow>(BaseWindowWrapper<BalanceArenaOtherTeamWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    private void RefreshWnd()
    {
        if (data != null)
        {
            playerGroup.SetGroupValue(data);
            playerGroup.guildName.text = data.guildName;
            int grade = ArenaMgr.GetArenaGrade(data.score);
            rankGrade.text = ArenaMgr.ArenaGradeLabel[grade];
            // With no games the rate shows 50. With 3 wins and 1 loss it is 3*100/4 = 75.
            float winPre = (data.winTime + data.loseTime) == 0 ? 50 : data.winTime * 100 / (data.winTime + data.loseTime);
            lblWinPre.text = winPre + "%";
            // When the server lookup returns an empty string, a localised default name is shown.
            lblServer.text = Singleton<LoginMgr>.Instance.GetIdAndServerName(data.serverId).Equals(string.Empty) ? GameMessage.GetLang("balanceArenaDefaultServerName") : Singleton<LoginMgr>.Instance.GetIdAndServerName(data.serverId);
        }
        OnRefreshToBattleTeam();
        RefreshTeamView();
    }
    
    private void OnRefreshToBattleTeam()
    {
        for (int i = 0; i < roleArray.Count; i++)
        {
            roleArray[i].SetCardGroupValue(null);
        }
        var battleRole = data.defendTeam;
        for (int i = 0; i != 4; i++)
        {
            CardInfo battleCard = battleRole.recordBattle[i];
            roleArray[i].SetCardGroupValue(battleCard, Depth + 1);
        }

        // The loop runs once, for avatar 4. It picks a random non-null card from the three reserve
        // records. With two such cards, Range(0, 2) yields 0 or 1. With none, avatar 4 stays
        // cleared.
        for (int i = 4; i != 5; i++)
        {
            List<CardInfo> newList = new List<CardInfo>();
            for (int j = 0; j != 3; j++)
            {               
                CardInfo reserveCard = battleRole.recordReserve[j];
                if (reserveCard != null)
                {
                    newList.Add(reserveCard);
                }
            }
            if (newList.Count > 0)
            {
                int ranNum = UnityEngine.Random.Range(0, newList.Count);
                roleArray[i].SetCardGroupValue(newList[ranNum], Depth + 1);
            }
        }
    }

    private void RefreshTeamView()
    {
        var team = data.defendTeam;
        if (team == null)
            return;
        // Each of the eight balanceTeamList entries either reuses or requests a pooled view at its
        // anchor. An empty entry recycles any view it had.
        for (int i = 0, max = 8; i != max; i++)
        {
            CardInfo card = team.balanceTeamList[i];
            if (card != null)
            {
                if (battleTeam[i] == null)
                {
                    battleTeam[i] = new UITeamCardGroup();
                    battleTeam[i].InitGroup((Singleton<CardPoolManager>.Instance.RequireCard(battlePos[i].gameObject)).gameObject);
                }
                battleTeam[i].SetCardGroupValue(card);
            }
            else if (battleTeam[i] != null)
            {
                battleTeam[i].SetCardGroupValue(null);
                Singleton<CardPoolManager>.Instance.Recycle(battleTeam[i].parent);
                battleTeam[i] = null;
            }
        }
    }
    private void OnGetOtherPlayerInfo(CrystalNetClient.NetworkPacket _msg)
    {
        S_QueryArenaTeamInfo.data msg = _msg.GetPacketData<S_QueryArenaTeamInfo.data>();

        // Failed replies are ignored and the window keeps what it shows.
        if (!msg.success)
        {
            return;
        }
       
        RefreshWnd();
    }

}
