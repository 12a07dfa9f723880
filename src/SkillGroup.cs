using UnityEngine;

public class SkillGroup : UIGroup
{
}
