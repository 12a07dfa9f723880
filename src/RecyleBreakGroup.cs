using UnityEngine;

public class RecyleBreakGroup : UIGroup
{
}
