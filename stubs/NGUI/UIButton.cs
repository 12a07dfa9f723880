// Stand-in for the NGUI library: the click receivers UIButton, UIEventListener and UIEventTrigger.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool interactable = true;
    string normal;

    /// <summary>False when the component is disabled or the button was turned off.</summary>
    public bool isEnabled
    {
        get { return enabled && interactable; }
        set { interactable = value; }
    }

    /// <summary>The sprite shown in the normal state: the name goes to the object's sprite.</summary>
    public string normalSprite
    {
        get
        {
            UISprite sprite = NGUITools.Existing<UISprite>(gameObject);
            return normal ?? sprite?.spriteName;
        }
        set
        {
            normal = value;
            UISprite sprite = NGUITools.Existing<UISprite>(gameObject);
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VectorDelegate onDrag;

    void OnClick()
    {
        onClick?.Invoke(gameObject);
    }

    /// <summary>The object's listener, added on first use.</summary>
    public static UIEventListener Get(GameObject go)
    {
        return go.AddMissingComponent<UIEventListener>();
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        Run(onClick);
    }

    void Run(List<EventDelegate> list)
    {
        if (current != null)
            return;
        current = this;
        EventDelegate.Execute(list);
        current = null;
    }
}
