using UnityEngine;

/// <summary>
/// A fighter's view that acts: it plays animations, walks and faces, for the side (groupType) it
/// stands on. A walk ends at once and tells the model the move is over.
/// </summary>
public class Actor : BaseObject
{
    public FightGroupType groupType;
    public string CurAttackName = string.Empty;
    public string LastAttackName = string.Empty;
    public float SpeedUpRate = 1f;
    public bool isDead;
    public bool inForceMove;
    public System.Action forceStopEvent;
    public float warningRange;
    // Hit flashes and outline, kept as state.
    public float blinkTime;
    public bool outline;
    public int shakeCount;

    /// <summary>
    /// Places the view: position, move speed, name and model scale.
    /// </summary>
    public void Init(Vector3 pos, int speed, string name, float scale)
    {
        transform.position = pos;
        actorView.SetSpeed(speed);
        SetScale(scale);
    }

    public void SetScale(float scale)
    {
        scaleValue = scale;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetWarningRange(float range)
    {
        warningRange = range;
    }

    public void HideWarningRange()
    {
        warningRange = 0;
    }

    public void SetAtkAnimSpeed(float speed)
    {
        atkSpeedRate = speed;
    }

    /// <summary>
    /// Flashes the model for time seconds (a mob hit).
    /// </summary>
    public void Blink(float time)
    {
        blinkTime = time;
    }

    public void StopBlink()
    {
        blinkTime = 0;
    }

    public void Outline(bool show)
    {
        outline = show;
    }

    /// <summary>
    /// Shakes the model once (a hit on a frozen or stoned fighter).
    /// </summary>
    public void Shake()
    {
        shakeCount++;
    }

    /// <summary>
    /// Ends the bullet time this actor cast: every fighter's speed comes back.
    /// </summary>
    public void OnBulletTimeEnd()
    {
        Send.SendMsg(SendType.MSG_BULLET_TIME_END);
    }

    public void PlayAnim(StateName name)
    {
        LastAttackName = CurAttackName;
        actorView.state = name;
    }

    public void PlaySpecAtk()
    {
        PlayAnim(StateName.Attack);
    }

    public void PlayAttackThree()
    {
        PlayAnim(StateName.Attack);
    }

    public void PlayExtraSkill()
    {
        PlayAnim(StateName.Skill);
    }

    /// <summary>
    /// Walks to target (stopping stopDis short), arriving at once.
    /// </summary>
    public void PlayMoveTo(Vector3 target, float stopDis, int targetSid, bool changePosition)
    {
        actorView.state = StateName.Run;
        actorView.FaceTo(target);
        actorView.MoveTo(target, stopDis, targetSid);
        OnMoveEnd();
    }

    public void PlayStopMove()
    {
        if (actorView.state == StateName.Run)
        {
            actorView.state = StateName.Idle;
        }
        if (inForceMove && forceStopEvent != null)
        {
            forceStopEvent();
        }
    }

    /// <summary>
    /// The walk is over: the model's fighter stops moving.
    /// </summary>
    public void OnMoveEnd()
    {
        actorView.state = StateName.Idle;
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        if (obj != null)
        {
            obj.InMove = false;
        }
    }

    protected virtual void AnimEndHandle()
    {
    }
}
