using UnityEngine;

public class KaKaoFriendInvitProxy : UIGroup
{
}
