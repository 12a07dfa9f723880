/*
 * Player animation state machine that adds a looping victory state to the actor machine. The
 * victory state is reached from idle when Victory sets its transition trigger.
 */
using fsm;
using UnityEngine;

/// <summary>
/// 主角动画状态机
/// </summary>
public class PlayerAnimFSM : ActorAnimFSM
{
    AnimState victory;
    AnimTransition toVictory;
    string victoryName = "Victory_1";

    public PlayerAnimFSM(Animation _animation) : base(_animation)
    {
        // Loop mode is set only if the Animation has a clip with this name.
        if (animation[victoryName] != null)
        {
            animation[victoryName].wrapMode = WrapMode.Loop;
        }
    }

    protected override void InitStateMachine()
    {
        base.InitStateMachine();
        victory = new AnimState(victoryName, animation, stateMachine);
    }

    protected override void InitTransiTion()
    {
        // The transition leaves idle using the base change duration. The state is registered with
        // a condition that reads the trigger.
        toVictory = idle.to(victory, ANIM_CHANGE_DURATION);
        AddStateInfo(victoryName, StateName.Victory, victory, () => toVictory.trigger);
        base.InitTransiTion();
    }
    /// <summary>
    ///  播放胜利动作
    /// </summary>
    public void Victory()
    {
        toVictory.trigger = true;
    }



}
