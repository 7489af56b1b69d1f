// Plain stand-in for Unity's engine (UnityEngine): 2D trigger physics between circle colliders.
// Physics2D.Step (called by the frame loop) sends OnTriggerEnter2D / OnTriggerStay2D /
// OnTriggerExit2D to the enabled MonoBehaviours of both objects of each overlapping pair.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>Centre in world x/y (the transform position).</summary>
        internal Vector2 WorldCenter
        {
            get
            {
                Vector3 p = transform.position;
                return new Vector2(p.x, p.y);
            }
        }

        /// <summary>Radius scaled by the larger of the world x/y scales.</summary>
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public static class Physics2D
    {
        private static HashSet<ContactPair<CircleCollider2D>> s_touching = new HashSet<ContactPair<CircleCollider2D>>();

        /// <summary>The enabled circle colliders of active objects, in creation order.</summary>
        internal static List<CircleCollider2D> EnabledCircles()
        {
            List<CircleCollider2D> circles = new List<CircleCollider2D>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (CircleCollider2D circle in go.GetComponents<CircleCollider2D>())
                {
                    if (circle.enabled)
                    {
                        circles.Add(circle);
                    }
                }
            }
            return circles;
        }

        /// <summary>
        /// One 2D step. A pair of enabled circles on active objects (different objects, at least one
        /// a trigger) that overlap gets OnTriggerEnter2D on its first step and OnTriggerStay2D on each
        /// later one; OnTriggerExit2D when they part. A pair whose collider is disabled, inactive or
        /// destroyed is forgotten without a message.
        /// </summary>
        internal static void Step()
        {
            List<CircleCollider2D> circles = EnabledCircles();

            HashSet<ContactPair<CircleCollider2D>> touching = new HashSet<ContactPair<CircleCollider2D>>();
            List<ContactPair<CircleCollider2D>> current = new List<ContactPair<CircleCollider2D>>();
            for (int i = 0; i < circles.Count; i++)
            {
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    float reach = a.WorldRadius + b.WorldRadius;
                    if ((a.WorldCenter - b.WorldCenter).sqrMagnitude < reach * reach)
                    {
                        ContactPair<CircleCollider2D> pair = new ContactPair<CircleCollider2D>(a, b);
                        touching.Add(pair);
                        current.Add(pair);
                    }
                }
            }

            List<ContactPair<CircleCollider2D>> parted = new List<ContactPair<CircleCollider2D>>();
            HashSet<CircleCollider2D> live = new HashSet<CircleCollider2D>(circles);
            foreach (ContactPair<CircleCollider2D> pair in s_touching)
            {
                if (!touching.Contains(pair) && live.Contains(pair.a) && live.Contains(pair.b))
                {
                    parted.Add(pair);
                }
            }
            HashSet<ContactPair<CircleCollider2D>> before = s_touching;
            s_touching = touching;

            foreach (ContactPair<CircleCollider2D> pair in current)
            {
                Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (ContactPair<CircleCollider2D> pair in parted)
            {
                Send(pair, "OnTriggerExit2D");
            }
        }

        private static void Send(ContactPair<CircleCollider2D> pair, string message)
        {
            if (pair.a == null || pair.b == null)
            {
                return;
            }
            TriggerMessages.Send(pair.a.gameObject, message, pair.b);
            if (pair.a != null && pair.b != null)
            {
                TriggerMessages.Send(pair.b.gameObject, message, pair.a);
            }
        }
    }
}
