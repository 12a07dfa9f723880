using UnityEngine;

/// <summary>
/// The view of a card.
/// </summary>
public class PlayerView : ActorView
{
    public PlayerView(GameObject _gameObject, BaseObject _owner) : base(_gameObject, _owner)
    {
    }
}
