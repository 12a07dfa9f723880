using UnityEngine;

/// <summary>
/// Asks the player to rate the game; its button opens the store page given.
/// </summary>
public class AppStoreScoreWindow : PopupWindow<AppStoreScoreWindow>
{
    public const string APPSTORE_URL = "https://itunes.apple.com/app/id0";

    string url;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Sure").onClick, Rate);
    }

    public void InitAndroid(string _url)
    {
        url = _url;
    }

    public void InitAppstore(string _url)
    {
        url = _url;
    }

    void Rate()
    {
        DoClose();
        Application.OpenURL(url);
    }
}
