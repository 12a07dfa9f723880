/*
 * Empty window class; all of its behavior comes from BaseWindowWrapper.
 */
using UnityEngine;

public class LevelRuleWindow : BaseWindowWrapper<LevelRuleWindow>
{

}
