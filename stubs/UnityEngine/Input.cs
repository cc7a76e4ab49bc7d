// Stand-in for the Unity engine (UnityEngine.Input, KeyCode): keys and the mouse position as the host feeds them; a pressed key is down and held for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        H,
        T,
        U,
        Y
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        internal static void Press(KeyCode key) { s_pressed.Add(key); }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_pressed);
            s_pressed.Clear();
        }

        internal static void Reset()
        {
            s_pressed.Clear();
            s_down.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
