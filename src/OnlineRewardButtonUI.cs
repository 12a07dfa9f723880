using UnityEngine;

public class OnlineRewardButtonUI : UIGroup
{
}
