/*
 * Shows a login choice list with one button per entry in TThirdPlatform.configs, labelled from the
 * matching TThirdPlatform.contents entry, and closes itself once the server reports a successful
 * login. Entries whose config begins with "23_" pass that config string to
 * ThirdPlatformMgr.getSDKConfig; every other entry calls Account_FastLogin.Send_LoginMessage. The
 * LOGIN reply handler is registered only between OnPreOpen and OnPreClose.
 */
using UnityEngine;
using System.Collections.Generic;
using c2a;
using CrystalNetClient;
using core;

public class RuUserPLSelectWindow : BaseWindowWrapper<RuUserPLSelectWindow>
{
    private UIGrid listGrid;
    private GameObject prefab;
    private List<UIButton> buttonList = new List<UIButton>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // With closeOnBlur off, clicks outside the window do not close it.
        uiWindow.closeOnBlur = false;
        listGrid = uiPrefab.GetChildControl<UIGrid>("Select");
        buttonList.Clear();
        prefab = uiPrefab.GetChildControl<Transform>("Btn_Temp").gameObject;
        prefab.SetActive(false);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.LOGIN, OnReceiverLoginResult);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWindow();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)Protocol.LOGIN, (byte)accountProtocol.LOGIN, OnReceiverLoginResult);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshWindow()
    {
        for (int i = 0; i < TThirdPlatform.configs.Count; ++i)
        {
            if (i >= buttonList.Count)
            {
                GameObject go = NGUITools.AddChild(listGrid.gameObject, prefab);
                buttonList.Add(go.GetComponent<UIButton>());
            }
            buttonList[i].gameObject.SetActive(true);
            UILabelEx content = buttonList[i].gameObject.GetChildControl<UILabelEx>("Lbl_Content");
            // contents is indexed in parallel with configs, so it needs at least as many entries.
            content.text = TThirdPlatform.contents[i];
            if (TThirdPlatform.configs[i].StartsWith("23_"))
            {
                // Copied into a loop-local so the lambda keeps this entry's config.
                string config = TThirdPlatform.configs[i];
                EventDelegate.Set(buttonList[i].onClick, () =>
                {
                    PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(config);
                });
            }
            else
            {
                EventDelegate.Set(buttonList[i].onClick, Singleton<Account_FastLogin>.Instance.Send_LoginMessage);
            }
        }

        // Hides pooled buttons left over from a longer earlier list.
        for (int i = TThirdPlatform.configs.Count; i < buttonList.Count; ++i)
        {
            buttonList[i].gameObject.SetActive(false);
        }
        listGrid.Reposition();
    }

    private void OnReceiverLoginResult(NetworkPacket _msg)
    {
        R_Login.data data = _msg.GetPacketData<R_Login.data>();
        // The status is reported for every login reply, successful or not, before the result is
        // checked.
        PluginSingleton<ThirdPlatformMgr>.Instance.LoginInfoStatistics(data.status, "15");
        // Only SUCCESS closes the window; any other result leaves it open for another attempt.
        switch (data.result)
        {
            case LoginResult.SUCCESS:
                {
                    DoClose();
                }
                break;
            default:
                break;
        }
    }
}
