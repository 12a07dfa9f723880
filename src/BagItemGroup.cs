using UnityEngine;

public class BagItemGroup : UIGroup
{
}
