using UnityEngine;

public class GuildWarTeamTips : UIGroup
{
}
