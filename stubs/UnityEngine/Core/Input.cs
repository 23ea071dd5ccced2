// Stand-in for the Unity engine: input; keys come from the host (Host.PressKey), no touches or mouse buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        // Keys pressed by the host are down during the next frame and up during the one after.
        internal static void NextFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_Down);
            s_Down.Clear();
            s_Down.UnionWith(s_Queued);
            s_Queued.Clear();
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Down.Clear();
            s_Up.Clear();
            multiTouchEnabled = true;
        }

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        public static bool GetKey(KeyCode key) => s_Down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

        public static bool GetMouseButton(int button) => false;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;

        public static Vector3 mousePosition => Vector3.zero;

        public static Touch[] touches => new Touch[0];

        public static int touchCount => 0;

        public static Touch GetTouch(int index) => touches[index];

        public static bool multiTouchEnabled { get; set; } = true;

        public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
    }
}
