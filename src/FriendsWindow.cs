using UnityEngine;

/// <summary>
/// The friends screen, on one of its tabs: the tab's name is the language text named
/// "FriendsTab_" and the tab.
/// </summary>
public class FriendsWindow : ScreenWindow<FriendsWindow>
{
    public enum TabType
    {
        Friend,
        AddFriend,
        kakaofriend
    }

    public FriendsWindow() : base(ToggleWindow.Friend)
    {
    }

    public void OpenWindow(TabType _tab)
    {
        uiPrefab.GetChildControl<UILabelEx>("Lbl_Tab").text = GameMessage.GetLang("FriendsTab_" + _tab);
        OpenScreen();
    }
}
