using UnityEngine;

/// <summary>
/// The main city's online-reward button: its tweens start over when the main window opens and
/// closes, and play when the button moves into the first-buy button's place.
/// </summary>
public class OnlineRewardButtonUI
{
    readonly GameObject button;

    public OnlineRewardButtonUI(GameObject _button)
    {
        button = _button;
    }

    public void OnPreOpen()
    {
        button.ResetTween(true);
    }

    public void OnPreClose()
    {
        button.ResetTween(true);
    }

    public void PlayeMoveAnim()
    {
        button.BeginTween(true, true);
    }
}
