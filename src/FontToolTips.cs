using UnityEngine;

public class FontToolTips : UIGroup
{
}
