using UnityEngine;

public class ItemToolTips : UIGroup
{
}
