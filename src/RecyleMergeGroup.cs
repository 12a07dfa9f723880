using UnityEngine;

public class RecyleMergeGroup : UIGroup
{
}
