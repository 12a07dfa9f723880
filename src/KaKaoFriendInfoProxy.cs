using UnityEngine;

/// <summary>
/// A game friend of the KaKao friend list: his id, and whether a gift can be sent to him and
/// taken from him.
/// </summary>
public class KaKaoFriendInfoProxy : UIGroup
{
    UILabelEx friendId;
    GameObject canSend;
    GameObject canReceive;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        friendId = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        canSend = _parent.GetChildControl<Transform>("Spt_Send").gameObject;
        canReceive = _parent.GetChildControl<Transform>("Spt_Receive").gameObject;
    }

    public void SetData(core.FriendInfo.data _friend)
    {
        sid = _friend.cid;
        friendId.text = _friend.cid.ToString();
        canSend.SetActive(_friend.sendEnable);
        canReceive.SetActive(_friend.recvEnable);
    }
}
