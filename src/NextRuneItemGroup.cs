using UnityEngine;

public class NextRuneItemGroup : UIGroup
{
}
