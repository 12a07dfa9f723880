using UnityEngine;

public class UICardGroup : UIGroup
{
}
