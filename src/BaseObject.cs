using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The view of one fighter: a game object that stands where the fighter stands, with its model
/// (loaded through the engine), its ActorView and its
/// TimeScaleBehaviour (the bullet-time speeds of its animations and effects).
/// </summary>
public class BaseObject : MonoBehaviour
{
    public int sid;
    public int cardId;
    public ObjectType objectType;
    public ActorView actorView;
    public float scaleValue = 1f;
    // The attack animation speed (1: normal), which animations and attack effects return to.
    public float atkSpeedRate = 1f;
    public TimeScaleBehaviour timeScaleBehaviour;
    // Plays the effect of the skill being cast on its animation key (set by ActorMgr.OnPlayEffect).
    public System.Action effectPlayAction;
    // The flying swords around the model, looked up on first use (ActorMgr.OnShowSword).
    public List<GameObject> swordList = new List<GameObject>();

    private GameObject model;
    private Material originalMaterial;

    /// <summary>
    /// A new view object named after its sid, with its model, its component T, its ActorView and its
    /// TimeScaleBehaviour.
    /// </summary>
    public static T Create<T>(int _sid, int _dataID) where T : BaseObject
    {
        GameObject go = new GameObject(typeof(T).Name + "_" + _sid);
        T obj = go.AddComponent<T>();
        obj.sid = _sid;
        obj.cardId = _dataID;
        obj.model = Object.Instantiate(Resources.Load<GameObject>("Model/" + _dataID), go.transform);
        obj.InitActorView();
        obj.timeScaleBehaviour = go.AddComponent<TimeScaleBehaviour>();
        obj.timeScaleBehaviour.Init(obj.actorView.GetAnimation(), obj);
        return obj;
    }

    public Vector3 position
    {
        get { return transform.position; }
    }

    /// <summary>
    /// The model object, whose children (bones, swords) are found under this name.
    /// </summary>
    public GameObject Model
    {
        get { return model; }
    }

    public string GetActorGoName()
    {
        return model.name;
    }

    /// <summary>
    /// The height bullets leave from: the middle of the body.
    /// </summary>
    public float GetBoneOffset()
    {
        return actorView.GetHeight() / 2f;
    }

    /// <summary>
    /// Tints the model (1, 1, 1: its own colours).
    /// </summary>
    public void ChangeColor(float r, float g, float b)
    {
        ModelRenderer().material.SetColor("_Color", new Color(r, g, b, 1f));
    }

    /// <summary>
    /// Draws the model with another material (a frozen or stone look) until ResetReplaceMaterial.
    /// </summary>
    public void ReplaceMaterial(Material material)
    {
        Renderer renderer = ModelRenderer();
        if (originalMaterial == null)
        {
            originalMaterial = renderer.material;
        }
        renderer.material = material;
    }

    public bool InReplaceMaterial()
    {
        return originalMaterial != null;
    }

    public void ResetReplaceMaterial()
    {
        if (originalMaterial == null)
        {
            return;
        }
        ModelRenderer().material = originalMaterial;
        originalMaterial = null;
    }

    private Renderer ModelRenderer()
    {
        return model.GetComponentInChildrenFast<Renderer>();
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
