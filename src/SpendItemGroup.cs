using UnityEngine;

public class SpendItemGroup : UIGroup
{
}
