// Stand-in for the Unity engine: position, rotation, scale and the parent/child hierarchy, with Find by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Find makes a missing child as a placeholder when the object searched is itself a
    /// placeholder, whereas Unity's Find returns null for any path that does not exist.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform)
                return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            GameObject.SetRoot(gameObject, newParent == null);
            // Only position and rotation are restored when the world values should stay, and
            // localScale is left as it was. Unity also adjusts the local scale so that the world
            // scale stays the same.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (wasActive != gameObject.activeInHierarchy)
                gameObject.HierarchyActiveChanged(!wasActive);
        }

        internal void CopyLocal(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                    t = t.parentTransform;
                return t;
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>The child at the slash-separated path; a placeholder makes it on first use.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                if (next == null)
                {
                    if (!current.gameObject.placeholder)
                        return null;
                    GameObject made = GameObject.CreatePlaceholder(part);
                    made.transform.SetParent(current, false);
                    next = made.transform;
                }
                current = next;
            }
            return current;
        }

        internal Transform FindExisting(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part && !child.destroyed)
                        next = next ?? child;
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localRotation * Vector3.Scale(localScale, point) + localPosition;
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(unrotated.x, localScale.x), Div(unrotated.y, localScale.y), Div(unrotated.z, localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
    }
}
