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
}
