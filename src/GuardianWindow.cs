/*
 * Lists the player's guardians and shows the picked guardian's level and experience. It redraws
 * when the window opens, on WinMsg GUARDIAN_UPDATE, and when a row is clicked. The 24/2 handler
 * and the message are registered in OnPreOpen and removed in OnPreClose, so the window reacts only
 * while it is open. Level-up first checks GuardianMgr.IsGuardianCanUpDate; the reply then picks a
 * guardian again, redraws and opens UpgradeGuardianUpWindow with the previous and new levels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guardian screen, opened as a screen of its own: the player's guardians (24/1), one picked
/// (GuardianMgr.curGuardianInfo) with its level and experience; its level-up (24/2) opens
/// UpgradeGuardianUpWindow with the levels before and after.
/// </summary>
public class GuardianWindow : PopupWindow<GuardianWindow>
{
    RowList rows;
    UILabelEx level;
    UILabelEx exp;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Guardian");
        level = uiPrefab.GetChildControl<UILabelEx>("Lbl_Lv");
        exp = uiPrefab.GetChildControl<UILabelEx>("Lbl_Exp");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_LevelUp").onClick, OnLevelUp);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(24, 2, OnGuardianLevelUp);
        WinMsg.RegisterMsg(WinMsgType.GUARDIAN_UPDATE, OnGuardianUpdate);
        Refresh();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(24, 2, OnGuardianLevelUp);
        WinMsg.UnregisterMsg(WinMsgType.GUARDIAN_UPDATE, OnGuardianUpdate);
    }

    void OnGuardianUpdate(params object[] _objs)
    {
        Refresh();
    }

    /// <summary>A row a guardian (its level name), then the picked one's level and experience.</summary>
    void Refresh()
    {
        List<GuardianInfo> guardians = GuardianMgr.GetGuardianList(null, null);
        // The rows are cleared and rebuilt on every refresh, so each row's click handler matches
        // the current guardian list.
        rows.Clear();
        for (int i = 0; i < guardians.Count; i++)
        {
            GameObject row = rows.AddRow();
            row.name = "Guardian" + i;
            // The guardian is copied into a local inside the loop, so each click lambda captures
            // its own guardian and not the shared loop index.
            GuardianInfo guardian = guardians[i];
            // A click only changes the picked guardian and redraws. EventDelegate.Set replaces any
            // handler left on a reused trigger instead of adding another one.
            EventDelegate.Set(NGUITools.AddMissingComponent<UIEventTrigger>(row).onClick, () => { PluginSingleton<GuardianMgr>.Instance.curGuardianInfo = guardian; Refresh(); });
            row.GetChildControl<UILabelEx>("Lbl_Lv").text = guardian.guardianLevel != null ? guardian.guardianLevel.GetName() : string.Empty;
        }
        // curGuardianInfo is read without a null check, so a guardian must already be picked
        // before Refresh runs.
        GuardianInfo current = PluginSingleton<GuardianMgr>.Instance.curGuardianInfo;
        level.text = current.guardianLevel != null ? current.guardianLevel.GetName() : string.Empty;
        // Without a guardianLevel, both labels stay empty. With one, for example experience 30 and
        // UpExp 100, the text reads 30/100.
        exp.text = current.guardianLevel != null ? string.Format("{0}/{1}", current.data.exp, current.guardianLevel.UpExp) : string.Empty;
    }

    void OnLevelUp()
    {
        // The check runs on the client first. If experience is too low, a message is shown and
        // nothing is sent.
        if (!PluginSingleton<GuardianMgr>.Instance.IsGuardianCanUpDate())
        {
            GameMessage.ShowMessage("GuardianExpNotEnough");
            return;
        }
        Session.session.Send(make_C1802_GuardianLevelUp.Make(PluginSingleton<GuardianMgr>.Instance.curGuardianInfo.data.sid));
    }

    /// <summary>The guardians came again (24/1) before this reply: the one levelled up is picked.</summary>
    void OnGuardianLevelUp(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_GuardianLevelUp.data data = _msg.GetPacketData<c2g.S_GuardianLevelUp.data>();
        List<GuardianInfo> guardian = GuardianMgr.GetGuardianList(info => info.data.sid != data.sid, null);
        // If the filter returns nothing, the pick, the list and the upgrade popup are all left as
        // they were.
        if (guardian.Count == 0)
        {
            return;
        }
        PluginSingleton<GuardianMgr>.Instance.curGuardianInfo = guardian[0];
        Refresh();
        BaseWindowWrapper<UpgradeGuardianUpWindow>.instance.OpenUpgradeWindow(data.preLevel, data.level);
    }
}
