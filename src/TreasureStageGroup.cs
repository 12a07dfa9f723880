using UnityEngine;

public class TreasureStageGroup : UIGroup
{
}
