using UnityEngine;

public class KaKaoFriendInfoProxy : UIGroup
{
}
