using UnityEngine;

public class UIBreakAttrGroup : UIGroup
{
}
