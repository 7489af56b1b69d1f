// Plain stand-in for Unity's engine (UnityEngine): MonoBehaviour (Invoke, coroutines), the yield instructions,
// and the reflection helper that delivers Unity's messages to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            c.Advance();
            if (!c.done)
            {
                Engine.AddCoroutine(c);
            }
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running coroutine: resumed by the frame loop when what it yielded is over.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private int readyFrame;
        private double wakeTime;
        private Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready
        {
            get
            {
                return Time.frameCount >= readyFrame && Engine.Now >= wakeTime - 1e-6
                    && (waitingFor == null || waitingFor.done);
            }
        }

        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Messages.Report(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            readyFrame = Time.frameCount + 1;
            waitingFor = null;
            wakeTime = 0;
            object current = routine.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null)
            {
                wakeTime = Engine.Now + wait.seconds;
            }
            waitingFor = current as Coroutine;
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        // Finds a method named name on the script's own classes (any access level), with 0 or 1 parameter.
        internal static MethodInfo Find(Type type, string name, bool withArgument)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + withArgument;
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == 1 && withArgument)
                    {
                        found = m;
                        break;
                    }
                    if (count == 0 && found == null)
                    {
                        found = m;
                        if (!withArgument)
                        {
                            break;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls the message on the component if it has it; returns whether it had it.
        internal static bool Send(Component target, string name, object value, bool hasValue)
        {
            MethodInfo m = Find(target.GetType(), name, hasValue);
            if (m == null)
            {
                return false;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (routine != null && mb != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Report(e);
            }
            return true;
        }

        // Like Unity, an exception in one script is logged and the frame goes on.
        internal static void Report(Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
