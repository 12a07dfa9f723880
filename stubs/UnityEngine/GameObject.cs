// Stand-in for the Unity engine: a game object with its components and its place in the hierarchy.
// A placeholder (a missing asset, its copies and the children asked of it) makes the child or
// component asked of it on first use, so code built over a prefab runs over a blank one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool placeholder;
        internal bool isAsset;
        bool active = true;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            roots.Add(this);
        }

        /// <summary>A blank object in the scene standing for one the project's assets would hold.</summary>
        public static GameObject CreatePlaceholder(string name)
        {
            return new GameObject(name) { placeholder = true };
        }

        /// <summary>A blank prefab standing for an asset the project does not have: outside the scene until copied.</summary>
        internal static GameObject CreateAsset(string name)
        {
            GameObject asset = CreatePlaceholder(name);
            asset.isAsset = true;
            roots.Remove(asset);
            return asset;
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
                HierarchyActiveChanged(!before);
        }

        internal void HierarchyActiveChanged(bool nowActive)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.ActiveChanged(nowActive);
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.HierarchyActiveChanged(nowActive);
        }

        internal static void SetRoot(GameObject go, bool isRoot)
        {
            if (go.isAsset)
                return;
            if (isRoot)
            {
                if (!roots.Contains(go))
                    roots.Add(go);
            }
            else
                roots.Remove(go);
        }

        internal static IEnumerable<GameObject> All()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in root.Subtree())
                    yield return go;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            if (destroyed)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Subtree())
                    yield return go;
        }

        internal static List<GameObject> Roots { get { return roots; } }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                mb.Attached();
            return c;
        }

        internal Component GetComponentNoCreate(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = GetComponentNoCreate(type);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = AddComponent(type);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Subtree())
                if (go.activeInHierarchy && go.GetComponentNoCreate(typeof(T)) is T t)
                    return t;
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Subtree())
                if (includeInactive || go.activeInHierarchy)
                    list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.CallMagic(methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.activeInHierarchy)
                    continue;
                if (root.name == name)
                    return root;
                int slash = name.IndexOf('/');
                if (slash > 0 && root.name == name.Substring(0, slash))
                {
                    Transform t = root.transform.FindExisting(name.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
            }
            foreach (GameObject go in All())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.placeholder = placeholder;
            copy.layer = layer;
            copy.tag = tag;
            copy.active = false;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            copy.transform.CopyLocal(transform);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                CopyPlainFields(c, made);
                copy.components.Add(made);
                if (made is MonoBehaviour mb)
                    mb.Attached();
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Clone(copy.transform);
            if (parent == null)
                copy.SetActive(active);
            else
                copy.active = active;
            return copy;
        }

        static void CopyPlainFields(Component from, Component to)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!f.IsInitOnly && (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft == typeof(Vector3) || ft == typeof(Color)))
                        f.SetValue(to, f.GetValue(from));
                }
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                HierarchyActiveChanged(false);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                if (!(c is Transform))
                    c.DestroyNow();
            transform.destroyed = true;
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            roots.Remove(this);
            destroyed = true;
        }
    }
}
