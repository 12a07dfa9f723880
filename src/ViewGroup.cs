using UnityEngine;

public class ViewGroup : UIGroup
{
}
