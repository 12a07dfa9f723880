using UnityEngine;

/// <summary>
/// The view of a boss; its looping effect restarts after each animation.
/// </summary>
public class BossView : ActorView
{
    public bool loopEffect;

    public BossView(GameObject _gameObject, BaseObject _owner) : base(_gameObject, _owner)
    {
    }

    public void PlayLoopEffect()
    {
        loopEffect = true;
    }

    /// <summary>
    /// The wind-up of a skill: the animation, and its warning effect (ballEffect, tagged keyWord) at
    /// height on the boss, or left at initPos when it marks the target's place. The warning stays
    /// until its effect is stopped.
    /// </summary>
    public void PlayPreAnim(StateName name, string keyWord, string ballEffect, AlertEffectPos pos, float height, Vector3 initPos)
    {
        state = name;
        GameObject effect = Singleton<GFXPlay>.Instance.Play(gameObject, ballEffect, keyWord, -1f, height, owner.scaleValue);
        if (pos == AlertEffectPos.Target)
        {
            effect.transform.parent = null;
            effect.transform.position = initPos;
        }
    }
}
