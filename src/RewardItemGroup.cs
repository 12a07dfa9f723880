using UnityEngine;

public class RewardItemGroup : UIGroup
{
}
