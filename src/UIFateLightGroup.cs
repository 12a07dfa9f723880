using UnityEngine;

public class UIFateLightGroup : UIGroup
{
}
