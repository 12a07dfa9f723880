using UnityEngine;

/// <summary>
/// The view of a tower-defence gate: it does not move.
/// </summary>
public class GateView : ActorView
{
    public GateView(GameObject _gameObject, BaseObject _owner) : base(_gameObject, _owner)
    {
    }
}
