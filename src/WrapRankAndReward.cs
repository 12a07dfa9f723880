using UnityEngine;

public class WrapRankAndReward : UIGroup
{
}
