using UnityEngine;

/// <summary>
/// A feature's rules: a title and the rule text. A RuleType's text is the language text named
/// "Rule_" and the type's name.
/// </summary>
public class RuleWindow : PopupWindow<RuleWindow>
{
    UILabelEx title;
    UILabelEx content;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        title = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void OpenWindow(RuleType _type)
    {
        OpenAndShowRule(GameMessage.GetLang("RuleWindow_Title"), GameMessage.GetLang("Rule_" + _type));
    }

    public void OpenAndShowRule(string _title, string _content)
    {
        title.text = _title;
        content.text = _content;
        DoOpen();
    }
}
