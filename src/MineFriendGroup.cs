/*
 * Fills one row of the mine friends list from a server mineFriend entry: the player portrait group
 * (through an ArenaInfo built from it), the guild name, a prompt icon and an enter button.
 * Pressing enter closes the friends window and opens the mystery mine window for that friend's
 * cid.
 */
using UnityEngine;
using core.Mine;

public class MineFriendGroup : UIGroup
{

    private string friendName;
    private long cid;
    private UITexture texture;

    private UIButton btnEnter;

    private UILabelEx name;
    private UILabelEx guild;

    ArenaInfo playerInfo;

    int caveId;
    UIPlayerGroup playerGroup = new UIPlayerGroup();

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);

        playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
        btnEnter = _parent.GetChildControl<UIButton>("Btn_Enter");
        texture = _parent.GetChildControl<UITexture>("Spt_Prompt");
        name = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        guild = _parent.GetChildControl<UILabelEx>("Lbl_Num");

        EventDelegate.Set(btnEnter.onClick, OnEnter);
    }

    public void SetGroupValue(mineFriend _info)
    {
        playerInfo = new ArenaInfo();
        playerInfo.SetData(_info);
        playerGroup.SetGroupValue(playerInfo);
        // The prompt icon appears only for cave state 1, while entering is allowed for every state
        // other than 0.
        texture.gameObject.SetActive(_info.caveState == 1);
        guild.text = _info.guildName;
        caveId = _info.helpCaveId;
        btnEnter.isEnabled = _info.caveState != 0;
        friendName = _info.name;
        cid = _info.cid;
    }



    private void OnEnter()
    {
        BaseWindowWrapper<MineFriendsWindow>.Close();
        BaseWindowWrapper<MineMysteriousWindow>.instance.OpenMineMysteryWindow(cid);
    }

     
}
