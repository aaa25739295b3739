// Stand-in for the Unity engine: input state, set by the host (keys, buttons, axes, mouse).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// These values run from 0 in the order listed, unlike Unity's codes (Space is 32 and A is
        /// 97 there), so a cast to int differs.
        /// </summary>
        None, Tab, Return, Escape, Space, A, D, Q, S, W, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        // Keys (KeyCode), buttons (string) and mouse buttons (int) held, and those that changed
        // since the last frame ended.
        static readonly HashSet<object> s_Held = new HashSet<object>();
        static readonly HashSet<object> s_Down = new HashSet<object>();
        static readonly HashSet<object> s_Up = new HashSet<object>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool held) { Set(key, held); }
        public static void SetButton(string name, bool held) { Set(name, held); }
        public static void SetMouseButton(int button, bool held) { Set(button, held); }
        public static void SetAxis(string name, float value) { s_Axes[name] = value; }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        static void Set(object input, bool held)
        {
            if (held ? s_Held.Add(input) : s_Held.Remove(input))
            {
                (held ? s_Down : s_Up).Add(input);
            }
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        /// <summary>
        /// An unknown button or axis name reads as false or 0 here, where Unity throws for a name
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return s_Held.Contains(name); }
        public static bool GetButtonDown(string name) { return s_Down.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(button); }

        public static float GetAxis(string name)
        {
            return s_Axes.TryGetValue(name, out float value) ? value : 0f;
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            s_Held.Clear();
            s_Axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
