using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How a fighter's view looks and moves: its size and walking speed (its NavMeshAgent), its
/// animation state, where it walks to, its life bar, its side ring, run dust and the buff marks
/// over its head. It has the agent's default size and reaches its destination at once.
/// </summary>
public class ActorView
{
    protected GameObject gameObject;
    protected BaseObject owner;
    private readonly NavMeshAgent agent;
    // The keys of the buff effects shown over the head.
    private readonly List<string> headBuffs = new List<string>();
    public StateName state = StateName.Idle;
    public int speed;
    public float speedUp = 1f;
    public LifeBar lifeBar = new LifeBar();
    public GameObject groupRing;
    public GameObject runDust;

    public ActorView(GameObject _gameObject, BaseObject _owner)
    {
        gameObject = _gameObject;
        owner = _owner;
        agent = gameObject.AddComponent<NavMeshAgent>();
    }

    public float GetRadius()
    {
        return agent.radius * owner.scaleValue;
    }

    public float GetHeight()
    {
        return agent.height * owner.scaleValue;
    }

    public NavMeshAgent GetNavMeshAgent()
    {
        return agent;
    }

    public Animation GetAnimation()
    {
        return owner.Model.GetComponent<Animation>();
    }

    public void HideLifeBar()
    {
        lifeBar.ShowLifeBar(false);
    }

    public void RefreshLifeBar(int curHp, int hp)
    {
        lifeBar.value = hp > 0 ? (float)curHp / hp : 0f;
    }

    public void AddBuff(string key)
    {
        headBuffs.Add(key);
    }

    public void RemoveBuff(string key)
    {
        headBuffs.Remove(key);
    }

    public void HideAllHeadBuff()
    {
        headBuffs.Clear();
    }

    public bool GetIsInIdle()
    {
        return state == StateName.Idle;
    }

    public bool GetIsInInjury()
    {
        return state == StateName.Wound;
    }

    /// <summary>
    /// The walking speed in hundredths of a unit a second (650: 6.5).
    /// </summary>
    public void SetSpeed(int _speed)
    {
        speed = _speed;
        agent.speed = _speed / 100f;
    }

    public void SetSpeedUp(float rate)
    {
        speedUp = rate;
    }

    public void StopAnim(StateName name)
    {
        if (state == name)
        {
            state = StateName.Idle;
        }
    }

    public void CastToIdle()
    {
        state = StateName.Idle;
    }

    public void FaceTo(Vector3 pos)
    {
        Vector3 dir = (pos - gameObject.transform.position).SetY(0);
        if (dir != Vector3.zero)
        {
            gameObject.transform.rotation = Quaternion.LookRotation(dir);
        }
    }

    public void FaceTo(Transform target)
    {
        FaceTo(target.position);
    }

    public void FaceTo(Quaternion rotation)
    {
        gameObject.transform.rotation = rotation;
    }

    /// <summary>
    /// Walks to dest, stopping stopDistance short of it, arriving at once.
    /// </summary>
    public void MoveTo(Vector3 dest, float stopDistance, int targetSid)
    {
        Vector3 dir = dest - gameObject.transform.position;
        float distance = Mathf.Max(dir.magnitude - stopDistance, 0);
        SetNextPosition(gameObject.transform.position + (dir.magnitude > 0 ? dir.normalized * distance : Vector3.zero));
    }

    public void SetNextPosition(Vector3 pos)
    {
        gameObject.transform.position = pos;
    }
}
