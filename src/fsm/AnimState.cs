using System.Collections.Generic;
using UnityEngine;

namespace fsm
{
    /// <summary>
    /// An animation state: it plays its clip while current; its transitions lead to other states.
    /// </summary>
    public class AnimState
    {
        public string name;
        public Animation animation;
        public StateMachine stateMachine;
        public List<AnimTransition> transitions = new List<AnimTransition>();

        public AnimState(string _name, Animation _animation, StateMachine _stateMachine)
        {
            name = _name;
            animation = _animation;
            stateMachine = _stateMachine;
        }

        /// <summary>
        /// A transition from this state to target, cross-fading over duration seconds.
        /// </summary>
        public AnimTransition to(AnimState target, float duration)
        {
            AnimTransition transition = new AnimTransition(this, target, duration);
            transitions.Add(transition);
            return transition;
        }
    }
}
