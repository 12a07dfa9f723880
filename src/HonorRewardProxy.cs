using UnityEngine;

public class HonorRewardProxy : UIGroup
{
}
