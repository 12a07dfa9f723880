using UnityEngine;

public class UIChangeTeamGroup : UIGroup
{
}
