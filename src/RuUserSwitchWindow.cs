/*
 * Lists one switch-account button per entry in ThirdPlatformMgr.platforms, each showing the
 * platform's icon, and passes a per-index config string to ThirdPlatformMgr.getSDKConfig when
 * clicked. When VersionMgr.ruNoBindTips is set, an unbound account at or above a configured team
 * level is shown a message instead. No network handlers are registered here; buttons are pooled
 * and reused across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using c2a;
using CrystalNetClient;
using core;

public class RuUserSwitchWindow : BaseWindowWrapper<RuUserSwitchWindow>
{
    private UIButton btnClose;
    private UIGrid listGrid;
    private GameObject prefab;
    private List<UIButton> buttonList = new List<UIButton>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);
        listGrid = uiPrefab.GetChildControl<UIGrid>("Container_Before/Grid");
        buttonList.Clear();
        prefab = uiPrefab.GetChildControl<Transform>("Container_Before/Btn_Temp").gameObject;
        prefab.SetActive(false);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWindow();
    }

    private void RefreshWindow()
    {
        for (int i = 0; i < ThirdPlatformMgr.platforms.Length; ++i)
        {
            string platform = ThirdPlatformMgr.platforms[i];
            // The key is the prefix plus the index, e.g. "25_1" for the second platform; it is
            // declared per iteration so each lambda keeps its own value.
            string config = "25_" + i;
            if (i >= buttonList.Count)
            {
                GameObject go = NGUITools.AddChild(listGrid.gameObject, prefab);
                buttonList.Add(go.GetComponent<UIButton>());
            }
            buttonList[i].gameObject.SetActive(true);
            UISprite icon = buttonList[i].gameObject.GetChildControl<UISprite>("Spt_Icon");
            RefIcon.SetSprite(icon, "RUPlatformIcon_" + platform);
            UILabelEx content = buttonList[i].gameObject.GetChildControl<UILabelEx>("Lbl_Content");
            content.text = GameMessage.GetLang("RUSwitchAccount"); ;
            EventDelegate.Set(buttonList[i].onClick, () =>
            {
                OnClickBtn(config);
            });
        }
        // Hides pooled buttons beyond the current platform count.
        for (int i = ThirdPlatformMgr.platforms.Length; i < buttonList.Count; ++i)
        {
            buttonList[i].gameObject.SetActive(false);
        }
        listGrid.Reposition();
    }

    private void OnClickBtn(string _config)
    {
        if (PluginSingleton<VersionMgr>.Instance.ruNoBindTips)
        {
            // The threshold is read from RefGeneral under SwithLimitLevel, with 10 passed as the
            // second argument.
            int levelLimit = RefGeneral.GetIntValue("SwithLimitLevel",10);
            // Blocks only when both hold: unbound and teamLevel at or above the limit; with a
            // limit of 10, an unbound level-10 player is stopped while a level-9 one continues.
            if (!Singleton<LoginMgr>.Instance.HasBinded && PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= levelLimit)
            {
                GameMessage.ShowMessage("NoBindTips");
                return;
            }
        }
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(_config);
    }
}
