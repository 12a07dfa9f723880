using UnityEngine;

/// <summary>
/// The game's prompt: a text with one or two buttons. A press closes the prompt and then runs that
/// button's callback, so the callback may open another prompt.
/// </summary>
public class SystemPromptWindow : BaseWindowWrapper<SystemPromptWindow>
{
    /// <summary>Set before opening: the next prompt also offers to ask friends for energy.</summary>
    public bool isShowRequestEnergyBt;

    UILabelEx content;
    UIButton buttonLeft;
    UILabelEx labelLeft;
    UIButton buttonRight;
    UILabelEx labelRight;
    UIButton buttonRequestEnergy;

    EventDelegate.Callback leftCall;
    EventDelegate.Callback rightCall;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
        buttonLeft = uiPrefab.GetChildControl<UIButton>("Btn_Cancel");
        labelLeft = uiPrefab.GetChildControl<UILabelEx>("Btn_Cancel/Lbl_Content");
        buttonRight = uiPrefab.GetChildControl<UIButton>("Btn_Sure");
        labelRight = uiPrefab.GetChildControl<UILabelEx>("Btn_Sure/Lbl_Content");
        buttonRequestEnergy = uiPrefab.GetChildControl<UIButton>("Btn_RequestEnergy");
        EventDelegate.Set(buttonLeft.onClick, () => Press(leftCall));
        EventDelegate.Set(buttonRight.onClick, () => Press(rightCall));
        EventDelegate.Set(buttonRequestEnergy.onClick, () => Press(DefaultOpen.OnGameFriendWindow));
    }

    /// <summary>
    /// A prompt with a sure button and, when a cancel callback is given, a cancel button. With
    /// _closeOnBlur false only a button closes it.
    /// </summary>
    public void OpenAndShowTooltip(string _content, EventDelegate.Callback _sure = null, EventDelegate.Callback _cancel = null, bool _closeOnBlur = true)
    {
        OpenAndShowTooltip(_content, _cancel != null ? GameMessage.GetLang("Cancel") : string.Empty, GameMessage.GetLang("OK"),
            _cancel, _sure, _closeOnBlur);
    }

    /// <summary>
    /// A prompt with a left and a right button captioned as given; a button with an empty caption
    /// is not shown.
    /// </summary>
    public void OpenAndShowTooltip(string _content, string _leftText, string _rightText, EventDelegate.Callback _left, EventDelegate.Callback _right, bool _closeOnBlur = true)
    {
        content.text = _content;
        labelLeft.text = _leftText;
        labelRight.text = _rightText;
        buttonLeft.gameObject.SetActive(!string.IsNullOrEmpty(_leftText));
        buttonRight.gameObject.SetActive(!string.IsNullOrEmpty(_rightText));
        buttonRequestEnergy.gameObject.SetActive(isShowRequestEnergyBt);
        isShowRequestEnergyBt = false;
        leftCall = _left;
        rightCall = _right;
        uiWindow.closeOnBlur = _closeOnBlur;
        DoOpen();
    }

    void Press(EventDelegate.Callback _call)
    {
        DoClose();
        if (_call != null)
            _call();
    }
}
