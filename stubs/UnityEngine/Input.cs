// Stand-in for the Unity engine's Input (the engine cannot be had here): keys, mouse buttons, mouse
// position and axes, touches and the device orientation, all set by the host. A key or button
// pressed or released is "down" or "up" for the one frame after the host set it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        LeftShift = 304
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static readonly bool[] mouseHeld = new bool[3];
        private static readonly bool[] mousePressed = new bool[3];
        private static readonly bool[] mouseReleased = new bool[3];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition;
        public static DeviceOrientation deviceOrientation;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        public static bool anyKey
        {
            get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2]; }
        }

        public static bool anyKeyDown
        {
            get { return pressed.Count > 0 || mousePressed[0] || mousePressed[1] || mousePressed[2]; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mousePressed[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseReleased[button];
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // ---- set by the host ----

        public static void pressKey(KeyCode key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        public static void releaseKey(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        public static void pressMouseButton(int button)
        {
            mouseHeld[button] = true;
            mousePressed[button] = true;
        }

        public static void releaseMouseButton(int button)
        {
            mouseHeld[button] = false;
            mouseReleased[button] = true;
        }

        /// <summary>An axis value (such as "Mouse X") for the next frame only.</summary>
        public static void setAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>A touch for the next frame; Began, Moved and Stationary touches stay held.</summary>
        public static void setTouch(Touch touch)
        {
            touches.RemoveAll(t => t.fingerId == touch.fingerId);
            touches.Add(touch);
        }

        internal static void endFrame()
        {
            pressed.Clear();
            released.Clear();
            for (int i = 0; i < 3; i++)
            {
                mousePressed[i] = false;
                mouseReleased[i] = false;
            }
            axes.Clear();
            for (int i = 0; i < touches.Count; i++)
            {
                Touch t = touches[i];
                t.deltaPosition = Vector2.zero;
                t.phase = t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved ? TouchPhase.Stationary : t.phase;
                touches[i] = t;
            }
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        }

        internal static void reset()
        {
            held.Clear();
            endFrame();
            touches.Clear();
            for (int i = 0; i < 3; i++)
            {
                mouseHeld[i] = false;
            }
            mousePosition = Vector3.zero;
            deviceOrientation = DeviceOrientation.Unknown;
        }
    }
}
