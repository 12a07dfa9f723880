using UnityEngine;

public class RecyleRewardGroup : UIGroup
{
}
