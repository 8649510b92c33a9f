// Part of the Unity engine stand-in: Input, fed by the stand-in's taps (UnityEngine.StandIn.InputFeed).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static bool s_MouseDown;
        internal static bool s_MouseHeld;
        internal static bool s_MouseUp;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        public static int touchCount { get { return s_Touches.Count; } }
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// A fixed reading, as of a device lying still and face up; Unity reads the device's
        /// accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever fed, so this, GetMouseButtonUp and GetMouseButton give false
            // for any other button, unlike Unity, which reports the other mouse buttons too.
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseHeld;
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Keys.Contains(key);
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6
    }
}

namespace UnityEngine.StandIn
{
    // Feeds Input as a finger would: a tap is pressed during the next frame and released in the one after.
    public static class InputFeed
    {
        private static readonly Queue<Vector2> s_Taps = new Queue<Vector2>();
        private static bool s_Releasing;
        private static Vector2 s_Position;

        public static void Tap(Vector2 screenPosition)
        {
            s_Taps.Enqueue(screenPosition);
        }

        // Keys held down (for the arrow keys the mini game reads); null or empty releases them all.
        public static void HoldKeys(params KeyCode[] keys)
        {
            Input.s_Keys.Clear();
            if (keys != null)
            {
                Input.s_Keys.UnionWith(keys);
            }
        }

        // Called by the player loop at the start of each frame.
        internal static void BeginFrame()
        {
            Input.s_Touches.Clear();
            Input.s_MouseDown = false;
            Input.s_MouseUp = false;
            // The release frame returns at once, so taps queued together play one after another,
            // two frames each: Began, then Ended, then the next tap's Began.
            if (s_Releasing)
            {
                s_Releasing = false;
                Input.s_MouseHeld = false;
                Input.s_MouseUp = true;
                Input.s_Touches.Add(new Touch { position = s_Position, phase = TouchPhase.Ended, tapCount = 1 });
                return;
            }
            if (s_Taps.Count > 0)
            {
                s_Position = s_Taps.Dequeue();
                s_Releasing = true;
                Input.mousePosition = s_Position;
                Input.s_MouseDown = true;
                Input.s_MouseHeld = true;
                Input.s_Touches.Add(new Touch { position = s_Position, phase = TouchPhase.Began, tapCount = 1 });
            }
        }
    }
}
