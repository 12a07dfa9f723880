using UnityEngine;

public class PlayerRankGroup : UIGroup
{
}
