using UnityEngine;

public class UIPlayerFightGroup : UIGroup
{
}
