using UnityEngine;

/// <summary>
/// The view of one fighter: a game object (a blank placeholder, since nothing is drawn here) that
/// stands where the fighter stands, with its ActorView.
/// </summary>
public class BaseObject : MonoBehaviour
{
    public int sid;
    public int cardId;
    public ObjectType objectType;
    public ActorView actorView;
    public float scaleValue = 1f;

    /// <summary>
    /// A new view object named after its sid, with its component T and its ActorView.
    /// </summary>
    public static T Create<T>(int _sid, int _dataID) where T : BaseObject
    {
        GameObject go = new GameObject(typeof(T).Name + "_" + _sid);
        T obj = go.AddComponent<T>();
        obj.sid = _sid;
        obj.cardId = _dataID;
        obj.InitActorView();
        return obj;
    }

    public Vector3 position
    {
        get { return transform.position; }
    }

    /// <summary>
    /// Sets the view's renderer (ActorView by default).
    /// </summary>
    public virtual void InitActorView()
    {
        actorView = new ActorView(gameObject, this);
    }

    protected void OnDestroy()
    {
    }
}
