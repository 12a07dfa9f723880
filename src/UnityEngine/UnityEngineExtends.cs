using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The game's helpers on Unity and NGUI objects: finding a window's controls by path, destroying,
    /// playing or resetting the tweens an object holds, and colouring a text.
    /// </summary>
    public static class UnityEngineExtends
    {
        /// <summary>The T on the child at the path below the object (the object itself for an empty path);
        /// null, with an error logged, when there is no such child.</summary>
        public static T GetChildControl<T>(this GameObject go, string path) where T : Component
        {
            Transform child = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            if (child == null)
            {
                Debug.LogError("GetChildControl: no " + path + " under " + go.name);
                return null;
            }
            return child.GetComponent<T>();
        }

        public static T GetChildControl<T>(this Component component, string path) where T : Component
        {
            return component.gameObject.GetChildControl<T>(path);
        }

        /// <summary>A callback that does nothing (a prompt's button that only closes it).</summary>
        public static void DoNothing()
        {
        }

        public static void Destroy(this GameObject go)
        {
            Object.Destroy(go);
        }

        /// <summary>Destroys the component's game object.</summary>
        public static void Destroy(this Component component)
        {
            Object.Destroy(component.gameObject);
        }

        public static void DestroyImmediate(this GameObject go)
        {
            Object.DestroyImmediate(go);
        }

        public static Vector3 SetY(this Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        public static T GetComponentInChildrenFast<T>(this GameObject go)
        {
            return go.GetComponentInChildren<T>();
        }

        public static T GetComponentInChildrenFast<T>(this Component component)
        {
            return component.gameObject.GetComponentInChildren<T>();
        }

        public static void SetSprite(this UISprite sprite, string spriteName)
        {
            sprite.spriteName = spriteName;
        }

        /// <summary>The text in an NGUI colour: the colour tag ("[rrggbb]", 8 characters) before it and
        /// "[-]" after it.</summary>
        public static string FormatColorString(this string text, string color)
        {
            return color + text + "[-]";
        }

        /// <summary>Plays the object's tweens (and its children's) forward or back.</summary>
        public static void BeginTween(this GameObject go, bool forward, bool includeChildren = false)
        {
            foreach (UITweener tween in Tweens(go, includeChildren))
                tween.Play(forward);
        }

        /// <summary>Puts the object's tweens (and its children's) back at their start, stopped.</summary>
        public static void ResetTween(this GameObject go, bool includeChildren)
        {
            foreach (UITweener tween in Tweens(go, includeChildren))
            {
                tween.ResetToBeginning();
                tween.enabled = false;
            }
        }

        /// <summary>Runs the callback once, when the longest of the object's tweens (and its children's) ends.</summary>
        public static void TweenFinishAction(this GameObject go, bool includeChildren, EventDelegate.Callback callback)
        {
            UITweener last = null;
            foreach (UITweener tween in Tweens(go, includeChildren))
                if (last == null || tween.delay + tween.duration > last.delay + last.duration)
                    last = tween;
            if (last != null)
                EventDelegate.Add(last.onFinished, callback, true);
        }

        static IEnumerable<UITweener> Tweens(GameObject go, bool includeChildren)
        {
            return includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        }
    }
}
