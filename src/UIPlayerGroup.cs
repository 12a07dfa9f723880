using UnityEngine;

public class UIPlayerGroup : UIGroup
{
}
