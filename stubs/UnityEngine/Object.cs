// Stand-in for the Unity engine: the base of every engine object (name, destroy, instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate here copies only game objects and components and throws for anything else,
    /// whereas Unity also copies other objects such as ScriptableObject assets. FindObjectsOfType
    /// scans only components, so FindObjectsOfType&lt;GameObject&gt;() gives an empty array here,
    /// while Unity returns the active game objects.
    /// </summary>
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        static int lastInstanceID;
        readonly int instanceID = System.Threading.Interlocked.Increment(ref lastInstanceID);

        /// <summary>A number that tells this object apart from every other while the program runs.</summary>
        public int GetInstanceID() { return instanceID; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!obj)
                return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            go?.transform.SetParent(parent, false);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return go.Clone(null);
            if (original is Component c)
            {
                GameObject copy = c.gameObject.Clone(null);
                return copy.GetComponent(c.GetType());
            }
            throw new ArgumentException("Instantiate: the stand-in copies game objects and components only");
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }
    }
}
