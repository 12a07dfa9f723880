using UnityEngine;

public class UITeamCardGroup : UIGroup
{
}
