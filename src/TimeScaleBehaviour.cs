/*
 * Applies bullet time to one actor's animations, tracked effects and navigation speed. Init stores
 * the animation and object and subscribes to the bullet-time start and end messages, which
 * OnDestroy unsubscribes. On start the caster is scaled by the sent factor and its effects move to
 * the CameraEffect layer, while other actors are frozen at 0. On end, speeds return to the attack
 * speed rate and the saved move speed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//action会被播时间的Scale影响，而特效和声音不会，此类用于调节特效 声音 位移速度
public class TimeScaleBehaviour : MonoBehaviour
{
    /// <summary>
    /// Set on bullet time start and cleared in BulletTimeEndHandle, which returns early while it is
    /// false.
    /// </summary>
    [NonSerialized]
    public bool inBulletTime;

    /// <summary>
    /// Sid of the caster from the latest bullet time start.
    /// </summary>
    [NonSerialized]
    public int castSid;

    BaseObject baseObj;
    Animation anim;
    List<GameObject> effectList = new List<GameObject>();
    float bulletTimeSpeed = 1f;
    /// <summary>
    /// Move speed saved at start and restored at end; 0 means there is nothing to restore.
    /// </summary>
    float moveSpeed;

    public void Init(Animation _animation, BaseObject _baseObj)
    {
        anim = _animation;
        baseObj = _baseObj;
        effectList.Clear();

        InitMsg();
    }

    public void OnDestroy()
    {
        ReleaseMsg();
    }

    public void AddEffect(GameObject _effect)
    {
        effectList.Add(_effect);
        // An effect added during bullet time joins the current state at once: the CameraEffect
        // layer and the bullet time speed.
        if (inBulletTime)
        {
            NGUITools.SetLayer(_effect, LayerMask.NameToLayer("CameraEffect"));
            ChangeOneEffectSpeed(_effect, bulletTimeSpeed);
        }
        else if (_effect.name.Contains("E_Attack_1")
            || _effect.name.Contains("E_Critical_1")
            || _effect.name.Contains("E_Attack_2"))
        {
            // Outside bullet time, attack and critical effects follow the actor's attack speed
            // rate; the cast needs baseObj to be an Actor.
            ChangeOneEffectSpeed(_effect, ((Actor)baseObj).atkSpeedRate);
        }
    }

    #region bullet time msg
    private void InitMsg()
    {
        Send.RegisterMsg(SendType.MSG_BULLET_TIME_START, OnBulletTimeStart);
        Send.RegisterMsg(SendType.MSG_BULLET_TIME_END, OnBulletTimeEnd);
    }

    private void ReleaseMsg()
    {
        Send.UnregisterMsg(SendType.MSG_BULLET_TIME_START, OnBulletTimeStart);
        Send.UnregisterMsg(SendType.MSG_BULLET_TIME_END, OnBulletTimeEnd);
    }

    private void OnBulletTimeStart(object[] _objs)
    {
        // The payload is the caster sid, then the time scale as a float.
        int sid = (int)_objs[0];
        float _scale = (float)_objs[1];
        
        castSid = sid;

        moveSpeed = baseObj.actorView.GetNavMeshAgent().speed;
        // An agent speed below 1 is replaced by the fight object's CurSpeed / 100 (350 gives 3.5),
        // or by 7 when no fight object is found.
        if (moveSpeed < 1)
        {
            BaseFightObj fightObj = Singleton<ObjectControlMgr>.Instance.GetObject(baseObj.sid);
            if (fightObj != null)
            {
                moveSpeed = fightObj.CurSpeed / 100f;
            }
            else
            {
                moveSpeed = 7.0f;
            }
        }
        // Only the caster keeps moving, at scale times speed (0.5 with speed 4 gives 2); all other
        // actors stop.
        if (baseObj.sid == sid)
        {
            ChangeSpeed(_scale, true);
            baseObj.actorView.GetNavMeshAgent().speed = _scale * moveSpeed;
        }
        else
        {
            ChangeSpeed(0, false);
            baseObj.actorView.GetNavMeshAgent().speed = 0;
        }

        inBulletTime = true;
    }

    private void OnBulletTimeEnd(object[] _objs)
    {
        BulletTimeEndHandle();
    }
    #endregion

    public float GetTimeSpeed()
    {
        return bulletTimeSpeed;
    }

    public void BulletTimeEndHandle()
    {
        if (!inBulletTime)
        {
            return;
        }

        // Animations and effects return to the attack speed rate and to the TeamMember layer.
        ChangeSpeed(baseObj.atkSpeedRate, false);
        inBulletTime = false;
        // Restores the saved agent speed once and zeroes the copy.
        if (moveSpeed == 0)
        {
            return;
        }
        baseObj.actorView.GetNavMeshAgent().speed = moveSpeed;
        moveSpeed = 0;
    }

    public void ChangeSpeed(float _speed, bool _changeLayer)
    {
        // Animation speeds are left unchanged while the object has a replaced material.
        if (!baseObj.InReplaceMaterial())
        {
            foreach (AnimationState state in anim)
            {
                state.speed = _speed;
            }
        }

        bulletTimeSpeed = _speed;

        // Iterates over a copy so that destroyed effects can be removed from effectList during the
        // loop.
        List<GameObject> _list = new List<GameObject>(effectList);
        int _count = _list.Count;
        for (int i = 0; i < _count; i++)
        {
            GameObject effect = _list[i];

            // Unity's overloaded equality makes destroyed effects compare equal to null, so they
            // are pruned here.
            if (effect == null)
            {
                effectList.Remove(effect);
                continue;
            }

            if (_changeLayer)
            {
                NGUITools.SetLayer(effect, LayerMask.NameToLayer("CameraEffect"));
            }
            else
            {
                NGUITools.SetLayer(effect, Layer.TeamMember);
            }
            
            ChangeOneEffectSpeed(effect, _speed);
        }
    }

    public List<GameObject> GetEffectList()
    {
        return effectList;
    }

    private void ChangeOneEffectSpeed(GameObject effect, float _speed)
    {
        AudioCtrl audioCtrl = effect.GetComponent<AudioCtrl>();
        if (audioCtrl != null)
        {
            audioCtrl.Speed = _speed;
        }

        // A ParticleSystemList names the parts to scale; without one, every particle system,
        // animation and animator among the children is scaled, inactive ones included.
        ParticleSystemList particleSystemList = effect.GetComponent<ParticleSystemList>();
        if (particleSystemList != null)
        {
            foreach (ParticleSystem ps in particleSystemList.particleSystemList)
            {
                if (ps != null)
                    ps.playbackSpeed = _speed;
            }

            foreach (Animation anim in particleSystemList.effectAnimation)
            {
                if (anim != null)
                    Unity.ChangeAnimationSpeed(anim, _speed);
            }
            foreach (Animator animator in particleSystemList.effectAnimator)
            {
                if (animator != null)
                    animator.speed = _speed;
            }
        }
        else
        {
            ParticleSystem[] particleSystemArr = effect.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem ps in particleSystemArr)
            {
                if (ps != null)
                    ps.playbackSpeed = _speed;
            }

            Animation[] animationArr = effect.GetComponentsInChildren<Animation>(true);
            foreach (Animation anim in animationArr)
            {
                if (anim != null)
                    Unity.ChangeAnimationSpeed(anim, _speed);
            }
            Animator[] animatorArr = effect.GetComponentsInChildren<Animator>(true);
            foreach (Animator animator in animatorArr)
            {
                if (animator != null)
                    animator.speed = _speed;
            }
        }
    }
}
