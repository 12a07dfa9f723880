using UnityEngine;

public class ActivityRewardGroup : UIGroup
{
}
