using UnityEngine;

public class UIFateGroup : UIGroup
{
}
