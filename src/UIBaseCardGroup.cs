using UnityEngine;

public class UIBaseCardGroup : UIGroup
{
}
