using UnityEngine;

public class EndlessStarProxy : UIGroup
{
}
