// Stand-in for the Unity engine: a component attached to a game object.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (this is Transform)
            {
                gameObject.DestroyNow();
                return;
            }
            if (this is MonoBehaviour mb)
                mb.Detached();
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                (this as MonoBehaviour)?.EnabledChanged(value);
            }
        }
    }
}
