using UnityEngine;

public class UITeamDataGroup : UIGroup
{
}
