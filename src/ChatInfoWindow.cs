using UnityEngine;

/// <summary>
/// Another player's head (a guild member's): portrait, name, level, VIP level and guild.
/// </summary>
public class ChatInfoWindow : PopupWindow<ChatInfoWindow>
{
    UIPlayerGroup playerGroup = new UIPlayerGroup();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
    }

    public void Open(GuildMemberInfo _member)
    {
        playerGroup.SetGroupValue(_member);
        DoOpen();
    }
}
