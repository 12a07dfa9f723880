using UnityEngine;

public class ViewCardGroup : UIGroup
{
}
