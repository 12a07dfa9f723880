/*
 * Builds an actor's animation state machine that starts in the idle state. The constructor first
 * calls InitStateMachine, then InitTransiTion, which subclasses override to add states and
 * transitions. AddStateInfo records each added state's clip, name and entry condition. Update then
 * moves the machine along at most one transition per call.
 */
using System;
using System.Collections.Generic;
using fsm;
using UnityEngine;

/// <summary>
/// An actor's animation state machine: an idle state, and the states subclasses add with the
/// condition that enters each (AddStateInfo). Update takes the first transition whose trigger is
/// set.
/// </summary>
public class ActorAnimFSM
{
    protected const float ANIM_CHANGE_DURATION = 0.1f;

    protected Animation animation;
    protected StateMachine stateMachine;
    protected AnimState idle;

    private class StateInfo
    {
        public string clip;
        public StateName name;
        public AnimState state;
        public Func<bool> enter;
    }

    private readonly List<StateInfo> stateInfos = new List<StateInfo>();

    public ActorAnimFSM(Animation _animation)
    {
        animation = _animation;
        // These are virtual calls made from the constructor, so a subclass's overrides run before
        // that subclass's constructor body and cannot use anything it sets.
        InitStateMachine();
        InitTransiTion();
    }

    protected virtual void InitStateMachine()
    {
        stateMachine = new StateMachine();
        idle = new AnimState("Idle", animation, stateMachine);
        stateMachine.current = idle;
    }

    protected virtual void InitTransiTion()
    {
    }

    protected void AddStateInfo(string clip, StateName name, AnimState state, Func<bool> enter)
    {
        StateInfo info = new StateInfo();
        info.clip = clip;
        info.name = name;
        info.state = state;
        info.enter = enter;
        stateInfos.Add(info);
    }

    public void Update()
    {
        // Transitions are checked in list order, so the earlier one wins when several triggers are
        // set. Its trigger is cleared so it fires once, while the other triggers stay set.
        foreach (AnimTransition transition in stateMachine.current.transitions)
        {
            if (transition.trigger)
            {
                transition.trigger = false;
                stateMachine.current = transition.target;
                return;
            }
        }
    }
}
