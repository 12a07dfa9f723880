using UnityEngine;

/// <summary>
/// The notice shown before login or from the profile screen: the text the build's settings give
/// (VersionMgr.notice_BeforeGame / notice_AfterGame).
/// </summary>
public class NoticeWindow : PopupWindow<NoticeWindow>
{
    UILabelEx content;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void OpenWnd(SysNoticeType _type)
    {
        VersionMgr.SysNotice notice = _type == SysNoticeType.BeforeGame
            ? PluginSingleton<VersionMgr>.Instance.notice_BeforeGame
            : PluginSingleton<VersionMgr>.Instance.notice_AfterGame;
        content.text = notice.text;
        DoOpen();
    }
}
