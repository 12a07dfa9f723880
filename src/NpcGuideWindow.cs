using UnityEngine;

/// <summary>
/// An NPC's line (a language key, or a text already looked up, which shows as it is).
/// </summary>
public class NpcGuideWindow : PopupWindow<NpcGuideWindow>
{
    UILabelEx content;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void OpenNpcGuide(string _key)
    {
        content.text = RefLanguage.Has(_key) ? GameMessage.GetLang(_key) : _key;
        DoOpen();
    }
}
