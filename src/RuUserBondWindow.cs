/*
 * Builds a list of one button per entry in ThirdPlatformMgr.platforms, each offering to bind or
 * unbind that platform for the current account, and rebuilds the list whenever the server answers
 * a bind or unbind request. Handlers for those two replies are registered in OnPreOpen and removed
 * in OnPreClose, so the refreshes they trigger happen only while the window is open. Buttons are
 * cloned from a hidden template and reused on later refreshes. Whether a platform counts as bound
 * is read from LoginMgr.bindInfoMap, and unbinding goes through a confirmation prompt before
 * LoginMgr sends the request.
 */
using UnityEngine;
using System.Collections.Generic;
using c2a;
using CrystalNetClient;
using core;

public class RuUserBondWindow : BaseWindowWrapper<RuUserBondWindow>
{
    private UIButton btnClose;
    private UIGrid listGrid;
    private GameObject prefab;
    private UILabelEx state;
    private UILabelEx remcomond;
    /// <summary>
    /// Cloned buttons kept across refreshes; index i corresponds to platforms[i], and entries
    /// beyond the platform count are hidden rather than destroyed.
    /// </summary>
    private List<UIButton> buttonList = new List<UIButton>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);
        listGrid = uiPrefab.GetChildControl<UIGrid>("Container_Before/Grid");
        buttonList.Clear();
        prefab = uiPrefab.GetChildControl<Transform>("Container_Before/Btn_Temp").gameObject;
        // The template itself stays hidden; each clone is activated individually in RefreshWindow.
        prefab.SetActive(false);
        state = uiPrefab.GetChildControl<UILabelEx>("Spt_Bg/Lbl_Now");
        remcomond = uiPrefab.GetChildControl<UILabelEx>("Spt_Bg/Lbl_Remcomond");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_BIND, OnAccountBind);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_UNBIND, OnAccountUnbind);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWindow();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_BIND, OnAccountBind);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.ACCOUNT_UNBIND, OnAccountUnbind);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshWindow()
    {
        for (int i = 0; i < ThirdPlatformMgr.platforms.Length; ++i)
        {
            string platform = ThirdPlatformMgr.platforms[i];
            // The SDK config key is the prefix plus the platform's index, e.g. the third platform
            // gives "24_2"; it is declared inside the loop so each button's lambda keeps its own
            // value.
            string config = "24_" + i;
            // The pool grows only when there are more platforms than buttons created so far;
            // existing buttons are reused.
            if (i >= buttonList.Count)
            {
                GameObject go = NGUITools.AddChild(listGrid.gameObject, prefab);
                buttonList.Add(go.GetComponent<UIButton>());
            }
            buttonList[i].gameObject.SetActive(true);
            UISprite icon = buttonList[i].gameObject.GetChildControl<UISprite>("Spt_Icon");
            RefIcon.SetSprite(icon, "RUPlatformIcon_"+platform);
            UISprite delBg = buttonList[i].gameObject.GetChildControl<UISprite>("Spt_Del");
            // Both header labels follow LoginMgr.HasBinded, not the per-platform state worked out
            // below.
            state.text = Singleton<LoginMgr>.Instance.HasBinded ? GameMessage.GetLang("RUSafeAccount"): GameMessage.GetLang("RUDangerousAccount");
            remcomond.text = Singleton<LoginMgr>.Instance.HasBinded ? GameMessage.GetLang("RURemcomond") : GameMessage.GetLang("RUImmediateBind");
            UILabelEx content = buttonList[i].gameObject.GetChildControl<UILabelEx>("Lbl_Content");
            // A platform counts as bound only if its key exists and maps to a non-empty string; a
            // present but empty entry is treated as unbound.
            if (Singleton<LoginMgr>.Instance.bindInfoMap.ContainsKey(platform) && !string.IsNullOrEmpty(Singleton<LoginMgr>.Instance.bindInfoMap[platform]))
            {
                content.text = GameMessage.GetLang("RUAccountUnbind");
                // EventDelegate.Set replaces any earlier handler, so a reused button switches
                // cleanly between the unbind and bind actions.
                EventDelegate.Set(buttonList[i].onClick, () =>
                {
                    UnbindPrompt(platform);
                });
                delBg.gameObject.SetActive(true);
            }
            else
            {
                content.text = GameMessage.GetLang("RUAccountBind");
                EventDelegate.Set(buttonList[i].onClick, () =>
                {
                    PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(config);
                });
                delBg.gameObject.SetActive(false);
            }
        }

        // Hides leftover pooled buttons when the platform list is shorter than the pool.
        for (int i = ThirdPlatformMgr.platforms.Length; i < buttonList.Count; ++i)
        {
            buttonList[i].gameObject.SetActive(false);
        }
        // Re-lays out the grid after buttons were shown or hidden.
        listGrid.Reposition();
    }

    private void UnbindPrompt(string _platform)
    {
        // The first callback runs on confirmation and sends the unbind request; the second does
        // nothing, so cancelling only closes the prompt. The list changes only when the
        // ACCOUNT_UNBIND reply reaches OnAccountUnbind.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("RUWarningUnbind"),
                () =>
                {
                    Singleton<LoginMgr>.Instance.Send_AccountUnbind(_platform);
                }, 
                    () => { }
                    );
    }

    /// <summary>
    /// The packet content is not read; the view is rebuilt from LoginMgr state.
    /// </summary>
    private void OnAccountBind(NetworkPacket _msg)
    {
        RefreshWindow();
    }

    private void OnAccountUnbind(NetworkPacket _msg)
    {
        RefreshWindow();
    }

}
