/*
 * Shows the reward for a Facebook share and lets the player start the share. RefreshUI scans the
 * RefFaceBookReward table by id and picks either a card-share entry or, when isLevelUp is set and
 * the new team level matches, a level-share entry, then stores its reward id, its table id and a
 * share-type prefix. The share button passes that prefix plus a picture path to
 * ThirdPlatformMgr.getSDKConfig. When Facebook support is enabled, a FaceBook WinMsg makes the
 * window send C1304 with the stored id. A successful FACEBOOK_SHARE_REWARD reply opens
 * GetRewardWindow with the stored reward's list and closes this window.
 */
using UnityEngine;
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using core;
using core.ProtoEnum;

public class ShareRewardWindow : BaseWindowWrapper<ShareRewardWindow>
{
    private UILabel noRwdLabel;

    private UIButton shareButton;

    private GameObject itemTemplate;

    private UITable table;

    /// <summary>
    /// Reward id chosen by RefreshUI and reused on success to fill GetRewardWindow.
    /// </summary>
    private int shareReward;

    /// <summary>
    /// RefFaceBookReward id sent to the server when the share is claimed.
    /// </summary>
    public int faceBookRewardID;

    private string facebooksharetype;

    private UIScrollViewEx scroll;

    /// <summary>
    /// Public, so it can be set from outside before RefreshUI runs; it must be true for a
    /// level-share entry to be chosen and is reset in OnClose.
    /// </summary>
    public bool isLevelUp;

    private List<BagItemGroup> rwdGroupList = new List<BagItemGroup>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        #region ****  奖励列表滑动条初始化
        rwdGroupList.Clear();        //奖励表格
        noRwdLabel = uiPrefab.GetChildControl<UILabel>("Lbl_Tip");

        shareButton = uiPrefab.GetChildControl<UIButton>("Btn_Share");
        EventDelegate.Set(shareButton.onClick, () =>
        {
            GotoFaceBookShare();
        });

        table = uiPrefab.GetChildControl<UITable>("UISv_Reward/Panel/UIGrid");
        // The template is a loaded asset rather than a child of this window and is kept inactive;
        // AddChild clones it under the table.
        itemTemplate = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("Prefab_Reward");
        itemTemplate.SetActive(false);

        scroll = uiPrefab.GetChildControl<UIScrollViewEx>("UISv_Reward/Panel");

        UIPanel panel = uiPrefab.GetChildControl<UIPanel>("UISv_Reward/Panel");
        subUIPanels.Add(panel);
        #endregion
        
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.CARD_STUDY, (byte)cardLevelupProtocol.FACEBOOK_SHARE_REWARD, OnFacebookShareReward, true);

        if (PluginSingleton<VersionMgr>.Instance.enFaceBook)
        {
            WinMsg.RegisterMsg(WinMsgType.FaceBook, OnSendFaceBookShare);
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshUI();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.CARD_STUDY, (byte)cardLevelupProtocol.FACEBOOK_SHARE_REWARD, OnFacebookShareReward);

        if (PluginSingleton<VersionMgr>.Instance.enFaceBook)
        {
            WinMsg.UnregisterMsg(WinMsgType.FaceBook, OnSendFaceBookShare);
        }

        // Rows are hidden on close; RefreshRewardList reactivates only as many as the next reward
        // needs.
        foreach (BagItemGroup group in rwdGroupList)
        {
            group.Show(false);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        isLevelUp = false;
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshUI()
    {
        S_TeamLevelChange.data upgradeData = PluginSingleton<PlayerInforMgr>.Instance.upgradeData;
        noRwdLabel.gameObject.SetActive(true);
        // The table is read by ids 1 through Count, e.g. with 5 entries ids 1 to 5.
        for (int id = 1; id < RefFaceBookReward.faceBookReward.Count + 1; id++)
        {
            RefFaceBookReward refFace = RefFaceBookReward.GetRef(id);

            //卡牌激励
            if (refFace.Type.Equals("card_share_reward") && !PluginSingleton<PlayerInforMgr>.Instance.levelChange)
            {
                shareReward = refFace.Reward;
                RefreshRewardList(refFace.Reward);
                faceBookRewardID = id;
                facebooksharetype = "15_7_2_";
            }
            //升级激励
            if (refFace.Type.Equals("level_share_reward") && isLevelUp && upgradeData.lvl == refFace.Level)
            {
                RefreshRewardList(refFace.Reward);
                shareReward = refFace.Reward;
                faceBookRewardID = id;
                facebooksharetype = "15_7_1_";
                break;
            }
        }
    }

    private void OnFacebookShareReward(NetworkPacket _msg)
    {
        S_FacebookShareReward.data data = _msg.GetPacketData<S_FacebookShareReward.data>();
        // Any other result does nothing, and the window stays open.
        if (data.result == GeneralErrorResult.SUCCESS)
        {
            GetRewardWindow.Open();
            // The reward window is opened first and then filled through SetData.
            BaseWindowWrapper<GetRewardWindow>.instance.SetData(RefReward.GetRewardList(shareReward));
            ShareRewardWindow.Close();
        }
    }

    /// <summary>
    /// 刷新道具表单
    /// </summary>
    /// <param name="id_reward"></param>
    private void RefreshRewardList(int id_reward)
    {
        List<RewardStruct> rewrads = RefReward.GetRewardList(id_reward);
        for (int i = 0; i < rewrads.Count; i++)
        {
            // Creates a new row only when the reward list is longer than the pool.
            if (i >= rwdGroupList.Count)
            {
                BagItemGroup group = new BagItemGroup();
                GameObject go = NGUITools.AddChild(table.gameObject, itemTemplate);
                group.InitGroup(go);
                rwdGroupList.Add(group);
            }
            rwdGroupList[i].parent.SetActive(true);
            rwdGroupList[i].SetData(rewrads[i], false);
            rwdGroupList[i].UseItemTips(UIWidget.Pivot.Right);
            // Names are zero-padded to eight digits, e.g. 12 becomes "00000012", so sorting by
            // name keeps the numeric order past nine rows.
            rwdGroupList[i].parent.name = i.ToString("D8");
        }

        // Hides rows left over from a longer earlier reward list.
        for (int i = rewrads.Count; i < rwdGroupList.Count; ++i)
        {
            rwdGroupList[i].parent.SetActive(false);
        }
        // Asks the table to reposition on its next update rather than immediately.
        table.repositionNow = true;
    }

    /// <summary>
    /// 分享facebook
    /// </summary>
    public void OnSendFaceBookShare(object[] _objs)
    {
        // Sends whatever faceBookRewardID the last RefreshUI stored.
        Launch.session.Send(make_C1304_FacebookShareReward.Make(faceBookRewardID));
    }

    /// <summary>
    /// 跳转到分享
    /// </summary>
    private void GotoFaceBookShare()
    {
        // The share-type prefix from RefreshUI is followed directly by the full picture path under
        // persistentDataPath.
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(facebooksharetype + Application.persistentDataPath + "/picture0001.png");
    }
}
