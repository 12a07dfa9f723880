using UnityEngine;

/// <summary>
/// A KaKao friend who can be invited: his KaKao id.
/// </summary>
public class KaKaoFriendInvitProxy : UIGroup
{
    UILabelEx friendName;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        friendName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
    }

    public void SetData(KaKaoFriend _friend)
    {
        friendName.text = _friend.UserID;
    }
}
