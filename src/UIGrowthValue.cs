using UnityEngine;

public class UIGrowthValue : UIGroup
{
}
