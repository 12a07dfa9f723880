using UnityEngine;

public class ViewAvatarGroup : UIGroup
{
}
