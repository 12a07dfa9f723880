using UnityEngine;

/// <summary>
/// How a fighter's view looks and moves: its size, its animation state, its speed and where it
/// walks to. A placeholder view has no model, so it has a default size and reaches its destination
/// at once.
/// </summary>
public class ActorView
{
    private const float DefaultRadius = 0.5f;
    private const float DefaultHeight = 2f;

    protected GameObject gameObject;
    protected BaseObject owner;
    public StateName state = StateName.Idle;
    public int speed;
    public float speedUp = 1f;

    public ActorView(GameObject _gameObject, BaseObject _owner)
    {
        gameObject = _gameObject;
        owner = _owner;
    }

    public float GetRadius()
    {
        return DefaultRadius * owner.scaleValue;
    }

    public float GetHeight()
    {
        return DefaultHeight * owner.scaleValue;
    }

    public bool GetIsInIdle()
    {
        return state == StateName.Idle;
    }

    public bool GetIsInInjury()
    {
        return state == StateName.Wound;
    }

    public void SetSpeed(int _speed)
    {
        speed = _speed;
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
    /// Walks to dest, stopping stopDistance short of it: the placeholder arrives at once.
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
