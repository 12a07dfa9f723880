/*
 * Fills a player head from an ArenaInfo. The PlayerInfo and ChatInfo overloads copy their fields
 * into a fresh ArenaInfo and pass it to the same overload, so every display rule sits in one
 * place. InitGroup must run first, because it finds the child controls by name under the parent.
 * The shown info stays in playerInfo for ViewOpponentData.
 */
using UnityEngine;

/// <summary>
/// A player's head: portrait, frame, name, level, VIP level and guild, with the self mark. Every
/// kind of player it is given shows through an ArenaInfo (playerInfo).
/// </summary>
public class UIPlayerGroup : UIGroup
{
    public ArenaInfo playerInfo;
    public UISprite icon;
    public UISprite border;
    public UILabelEx playerName;
    public UILabelEx level;
    public UILabelEx vip;
    public UILabelEx guildName;
    public UISprite signSelf;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        // AddMissingComponent reuses a UIEventTrigger already on the parent, so a second InitGroup
        // does not add another.
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        icon = _parent.GetChildControl<UISprite>("Spt_Icon");
        border = _parent.GetChildControl<UISprite>("Spt_Border");
        playerName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        level = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
        vip = _parent.GetChildControl<UILabelEx>("Lbl_Vip");
        guildName = _parent.GetChildControl<UILabelEx>("Lbl_Guild");
        signSelf = _parent.GetChildControl<UISprite>("Spt_Self");
    }

    public void SetGroupValue(ArenaInfo _info)
    {
        playerInfo = _info;
        // A null info sets sid to 0 and hides the whole head, leaving the labels as they were.
        sid = _info != null ? _info.cid : 0;
        parent.SetActive(_info != null);
        if (_info == null)
        {
            return;
        }
        RefIcon.SetSprite(icon, _info.icon);
        RefIcon.SetSprite(border, _info.borderId);
        playerName.text = _info.name;
        // Values of 0 or below leave the label empty; teamLevel 12 shows "12" and vipLevel 3 shows
        // "VIP3".
        level.text = _info.teamLevel > 0 ? _info.teamLevel.ToString() : string.Empty;
        vip.text = _info.vipLevel > 0 ? "VIP" + _info.vipLevel : string.Empty;
        guildName.text = _info.guildName;
        signSelf.gameObject.SetActive(_info.isSelf);
    }

    /// <summary>The player himself.</summary>
    public void SetGroupValue(PlayerInfo _info)
    {
        ArenaInfo info = new ArenaInfo();
        // A null vipLevel is passed on as level 0.
        info.SetPlayer(_info.id, 0, _info.name, _info.iconId, _info.borderId, 0, _info.teamLevel, _info.vipLevel != null ? _info.vipLevel.VIPLevel : 0, string.Empty);
        // Of the three overloads only this one sets isSelf, so only here does the self mark always
        // show.
        info.isSelf = true;
        SetGroupValue(info);
    }

    /// <summary>The sender of a chat message.</summary>
    public void SetGroupValue(ChatInfo _info)
    {
        ArenaInfo info = new ArenaInfo();
        info.SetPlayer(_info.cid, 0, _info.name, _info.icon, _info.borderId, 0, 0, _info.vipLevel, string.Empty);
        SetGroupValue(info);
    }

    /// <summary>Shows the shown player's team (a balance arena player's).</summary>
    public void ViewOpponentData()
    {
        // Only a BalanceArenaInfo opens the team window; any other info, or none, does nothing.
        BalanceArenaInfo info = playerInfo as BalanceArenaInfo;
        if (info != null)
        {
            BaseWindowWrapper<BalanceArenaOtherTeamWindow>.instance.OpenWnd(info);
        }
    }
}
