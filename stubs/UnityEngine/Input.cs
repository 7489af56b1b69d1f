// Plain stand-in for Unity's engine (UnityEngine): Input read by the game and fed by the host
// (keys, mouse, touches with phases, gyroscope, device orientation).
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
        private int finger;
        private Vector2 pos;
        private Vector2 delta;
        private TouchPhase touchPhase;
        private float delay;

        internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase, float deltaTime)
        {
            finger = fingerId;
            pos = position;
            delta = deltaPosition;
            touchPhase = phase;
            delay = deltaTime;
        }

        public int fingerId
        {
            get { return finger; }
        }

        public Vector2 position
        {
            get { return pos; }
        }

        public Vector2 deltaPosition
        {
            get { return delta; }
        }

        public TouchPhase phase
        {
            get { return touchPhase; }
        }

        // Seconds between the last two changes the host reported for this finger.
        public float deltaTime
        {
            get { return delay; }
        }
    }

    // The device's gyroscope; the host sets what the sensor would report.
    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        public float updateInterval { get; set; }
        /// <summary>
        /// attitude and gravity have public setters, so the game as well as the host can write
        /// them. Unity's are read-only and come from the sensor.
        /// </summary>
        public Quaternion attitude { get; set; }
        public Vector3 gravity { get; set; }

        internal Gyroscope()
        {
            attitude = Quaternion.identity;
        }
    }

    public static class Input
    {
        private sealed class TouchState
        {
            public int fingerId;
            public Vector2 position;
            public Vector2 lastFramePosition;
            public TouchPhase phase;
            public float lastChangeTime;
            public float deltaTime;
        }

        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly HashSet<int> buttonsDown = new HashSet<int>();
        private static readonly HashSet<int> buttonsUp = new HashSet<int>();
        private static readonly List<TouchState> touchStates = new List<TouchState>();
        private static Vector3 mousePos;
        private static Gyroscope gyroscope = new Gyroscope();

        /// <summary>
        /// The setter is public, so game code can change the orientation too. Unity's
        /// Input.deviceOrientation is read-only.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get; set; }

        public static Gyroscope gyro
        {
            get { return gyroscope; }
        }

        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool anyKey
        {
            get { return keys.Count > 0 || buttons.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return buttons.Contains(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp.Contains(button);
        }

        public static int touchCount
        {
            get { return touchStates.Count; }
        }

        public static Touch[] touches
        {
            get
            {
                Touch[] result = new Touch[touchStates.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = ToTouch(touchStates[i]);
                }
                return result;
            }
        }

        public static Touch GetTouch(int index)
        {
            return ToTouch(touchStates[index]);
        }

        private static Touch ToTouch(TouchState s)
        {
            return new Touch(s.fingerId, s.position, s.position - s.lastFramePosition, s.phase, s.deltaTime);
        }

        // Host: press or release a key; GetKeyDown/GetKeyUp report the change during the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && keys.Add(key))
            {
                keysDown.Add(key);
            }
            else if (!down && keys.Remove(key))
            {
                keysUp.Add(key);
            }
        }

        // Host: press or release a mouse button (0 left, 1 right, 2 middle).
        public static void SetMouseButton(int button, bool down)
        {
            if (down && buttons.Add(button))
            {
                buttonsDown.Add(button);
            }
            else if (!down && buttons.Remove(button))
            {
                buttonsUp.Add(button);
            }
        }

        // Host: move the mouse (screen pixels, origin bottom-left).
        public static void SetMousePosition(Vector3 pos)
        {
            mousePos = pos;
        }

        // Host: report a finger. Ended/Canceled touches are seen for one frame and then removed;
        // Began and Moved become Stationary the frame after unless set again; a Began touch moved
        // before any frame saw it stays Began, with the move as its deltaPosition.
        public static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            TouchState s = touchStates.Find(t => t.fingerId == fingerId);
            bool unseenBegan = s != null && s.phase == TouchPhase.Began;
            if (s == null || phase == TouchPhase.Began)
            {
                if (s != null)
                {
                    touchStates.Remove(s);
                }
                s = new TouchState { fingerId = fingerId, lastFramePosition = position, lastChangeTime = Time.time };
                touchStates.Add(s);
            }
            if (phase == TouchPhase.Moved && unseenBegan)
            {
                phase = TouchPhase.Began;
            }
            s.deltaTime = Time.time - s.lastChangeTime;
            s.lastChangeTime = Time.time;
            s.position = position;
            s.phase = phase;
        }

        // End of a frame: the Down/Up edges are over, touches move on to their next phase.
        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            touchStates.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            foreach (TouchState s in touchStates)
            {
                if (s.phase == TouchPhase.Began || s.phase == TouchPhase.Moved)
                {
                    s.phase = TouchPhase.Stationary;
                }
                s.lastFramePosition = s.position;
            }
        }

        internal static void ResetState()
        {
            keys.Clear();
            buttons.Clear();
            touchStates.Clear();
            EndFrame();
            mousePos = Vector3.zero;
            gyroscope = new Gyroscope();
            deviceOrientation = DeviceOrientation.Unknown;
        }
    }
}
