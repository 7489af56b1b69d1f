// Plain stand-in for Unity's engine (UnityEngine): small value types (Rect, Bounds, Ray, Plane), Random,
// Screen, Application, Cursor, KeyCode, SendMessageOptions and the attributes the game's scripts carry.
using System;
using System.IO;

namespace UnityEngine
{
    // Nothing is drawn and nothing reads a rectangle back, so it holds nothing.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size
        {
            get { return extents * 2f; }
        }

        public Vector3 min
        {
            get { return center - extents; }
        }

        public Vector3 max
        {
            get { return center + extents; }
        }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }
    }

    public struct Ray
    {
        private Vector3 rayOrigin;
        private Vector3 rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            rayOrigin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin
        {
            get { return rayOrigin; }
        }

        public Vector3 direction
        {
            get { return rayDirection; }
        }

        public Vector3 GetPoint(float distance)
        {
            return rayOrigin + rayDirection * distance;
        }
    }

    public struct Plane
    {
        private Vector3 planeNormal;
        private float planeDistance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            planeNormal = inNormal.normalized;
            planeDistance = -Vector3.Dot(planeNormal, inPoint);
        }

        // Distance along the ray to the plane; false when the ray is parallel or points away
        // (enter is then 0, or the negative distance behind the origin).
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, planeNormal);
            float toPlane = -Vector3.Dot(ray.origin, planeNormal) - planeDistance;
            if (Mathf.Approximately(along, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    // Seeded, so a run repeats itself; Engine.Reset restarts the sequence.
    public static class Random
    {
        private static System.Random generator = new System.Random(1);

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so this never returns max, while Unity's float Range can
            // return max.
            return min + (float)generator.NextDouble() * (max - min);
        }

        // The upper bound is excluded, as in Unity.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        internal static void ResetState()
        {
            generator = new System.Random(1);
        }
    }

    // A 1280x720 screen.
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static bool showCursor { get; set; } = true;
    }

    public static class Application
    {
        // Set by Quit(); the host reads it and stops.
        public static bool quitRequested;
        // The last level name asked for by LoadLevel; the host reads it.
        public static string requestedLevel;
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                // Unity gives a per-user, per-app folder; here it is a folder under the working
                // directory, created if missing on each read.
                string path = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Unlike Unity, no level is loaded; the name is only stored and printed.
        /// </summary>
        public static void LoadLevel(string name)
        {
            requestedLevel = name;
            Console.WriteLine("Application.LoadLevel(\"" + name + "\")");
        }

        public static void OpenURL(string url)
        {
            // Only printed; unlike Unity, no browser is opened.
            Console.WriteLine("Application.OpenURL(\"" + url + "\")");
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        internal static void ResetState()
        {
            quitRequested = false;
            requestedLevel = null;
            targetFrameRate = -1;
        }
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Cursor
    {
        // Headless: there is no cursor to change.
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    /// <summary>
    /// This stub has only DontRequireReceiver, with value 0; Unity also has RequireReceiver, as 0,
    /// and DontRequireReceiver is 1.
    /// </summary>
    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    // Unity's key codes (same numbers), so the host can name keys.
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped, while Unity keeps it as componentMenu.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
