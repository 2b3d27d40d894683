// Stand-in for Unity's UnityEngine.Input: the pointer, mouse button, touches and axes the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal static bool _held;
        internal static bool _down;
        internal static bool _up;
        internal static readonly List<Touch> _touches = new List<Touch>();
        internal static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>The device's tilt; stays zero here.</summary>
        public static Vector3 acceleration { get; internal set; }

        public static int touchCount => _touches.Count;

        public static Touch GetTouch(int index) => _touches[index];

        /// <summary>
        /// This stub tracks only button 0, while Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _held;

        public static bool GetMouseButtonDown(int button) => button == 0 && _down;

        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void Reset()
        {
            _held = _down = _up = false;
            _touches.Clear();
            _axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
