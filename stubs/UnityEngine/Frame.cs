// Plain stand-in for Unity's engine (UnityEngine): the frame loop (Engine.Step / Engine.Reset), Time and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    // Host API: one call to Step is one frame of 1/60 s, run in Unity's order.
    public static class Engine
    {
        public const float FrameLength = 1f / 60f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static double now;
        private static bool quitSent;

        private sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
        }

        internal static double Now
        {
            get { return now; }
        }

        // Every live (not destroyed) GameObject, in creation order.
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed)
                    {
                        yield return go;
                    }
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        public static void Step()
        {
            // Destroys asked for between frames (by the host) take effect before the frame.
            RunDestroys();

            now += FrameLength;
            Time.Advance((float)now, FrameLength);
            AudioSettings.Advance(Time.deltaTime);

            RunStarts();
            // FixedUpdate and the physics steps run exactly once per call to Step, whereas Unity
            // runs them zero or more times per frame, depending on how much time has passed
            // against fixedDeltaTime.
            ForEachBehaviour("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Physics2D.Step();

            RunStarts();
            ForEachBehaviour("Update");
            RunCoroutinesAndInvokes();
            ForEachBehaviour("LateUpdate");

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.gameObject.GetComponent<Camera>() != null)
                {
                    Messages.Send(mb, "OnPostRender", null, false);
                }
            }

            ForEachBehaviour("OnGUI");
            GUILayout.EndFrame();

            Input.EndFrame();
            RunDestroys();

            // Application.Quit() during the frame: scripts hear OnApplicationQuit once, as in Unity.
            if (Application.quitRequested && !quitSent)
            {
                SendApplicationQuit();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            now = 0;
            quitSent = false;
            Time.ResetClock();
            Input.ResetState();
            GUILayout.EndFrame();
            Application.ResetState();
            Random.ResetState();
            AudioSettings.ResetClock();
        }

        // Sends OnApplicationFocus(focus) to every active script, as when the window gains or loses focus.
        public static void SendApplicationFocus(bool focus)
        {
            Broadcast("OnApplicationFocus", focus);
        }

        // Sends OnApplicationQuit to every active script, as Unity does when the player quits.
        private static void SendApplicationQuit()
        {
            quitSent = true;
            Broadcast("OnApplicationQuit", null);
        }

        private static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                Messages.Send(mb, message, value, true);
            }
        }

        // Enabled scripts on active objects, snapshot in creation order.
        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.ComponentList)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.enabled && mb.awoken)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        private static bool StillLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && StillLive(mb))
                {
                    mb.started = true;
                    Messages.Send(mb, "Start", null, false);
                }
            }
        }

        private static void ForEachBehaviour(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && StillLive(mb))
                {
                    Messages.Send(mb, message, null, false);
                }
            }
        }

        internal static void AddCoroutine(Coroutine c)
        {
            coroutines.Add(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, time = now + delay });
        }

        private static void RunCoroutinesAndInvokes()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    // Unity stops an object's coroutines when it is destroyed or deactivated.
                    c.done = true;
                    continue;
                }
                if (c.Ready)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);

            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (inv.time > now + 1e-6)
                {
                    continue;
                }
                invokes.Remove(inv);
                if (!inv.owner.destroyed && inv.owner.gameObject.activeInHierarchy)
                {
                    if (!Messages.Send(inv.owner, inv.method, null, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        private static void RunDestroys()
        {
            Object[] due = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object target in due)
            {
                if (!target.destroyed)
                {
                    DestroyNow(target);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                if (go.transform.parent != null)
                {
                    go.transform.AttachTo(null);
                }
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                if (c.gameObject != null)
                {
                    c.gameObject.RemoveComponent(c);
                }
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.ChildList.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            foreach (Component c in go.ComponentList.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c.enableSent)
            {
                c.enableSent = false;
                Messages.Send(c, "OnDisable", null, false);
            }
            if (c.awoken)
            {
                Messages.Send(c, "OnDestroy", null, false);
            }
            c.destroyed = true;
        }
    }

    public static class Time
    {
        private static float currentTime;
        private static float currentDelta = Engine.FrameLength;
        private static int frames;

        public static float time
        {
            get { return currentTime; }
        }

        public static float deltaTime
        {
            get { return currentDelta; }
        }

        /// <summary>
        /// smoothDeltaTime is only deltaTime here, with no smoothing. Since every frame is 1/60 s,
        /// it equals the smoothed value Unity would give for a steady frame rate.
        /// </summary>
        public static float smoothDeltaTime
        {
            get { return currentDelta; }
        }

        /// <summary>
        /// fixedDeltaTime is fixed at 1/60 s and has no setter. In Unity it defaults to 0.02 s and
        /// scripts can change it.
        /// </summary>
        public static float fixedDeltaTime
        {
            get { return Engine.FrameLength; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void Advance(float newTime, float delta)
        {
            currentTime = newTime;
            currentDelta = delta;
            frames++;
        }

        internal static void ResetClock()
        {
            currentTime = 0f;
            currentDelta = Engine.FrameLength;
            frames = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        private static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:F3}] {1}: {2}", Time.time, kind, text));
        }
    }
}
