using UnityEngine;

public class ViewCardchipGroup : UIGroup
{
}
