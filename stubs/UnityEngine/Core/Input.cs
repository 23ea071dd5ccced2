// Stand-in for the Unity engine: input; keys come from the host (Host.PressKey), no touches or mouse buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        // Keys pressed by the host are down during the next frame.
        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Queued);
            s_Queued.Clear();
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Down.Clear();
            multiTouchEnabled = true;
        }

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        public static bool GetMouseButton(int button) => false;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;

        public static Vector3 mousePosition => Vector3.zero;

        public static Touch[] touches => new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
    }
}
