// Stand-in for the Unity engine: keys and mouse buttons, fed by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>The host presses (true) or releases (false) a key or a mouse button (KeyCode.Mouse0 + n).</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
                down.Add(key);
            else if (!pressed && held.Remove(key))
                up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        /// <summary>Where the pointer is; the host sets it before a mouse press.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }
}
