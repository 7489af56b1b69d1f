// Plain stand-in for Unity's engine (UnityEngine): 3D physics. Box colliders (oriented by their
// transform), raycasts with layer masks and distance, rigidbodies moved by forces, torques and
// gravity, and OnTriggerEnter between overlapping boxes; plus RaycastHit and LayerMask.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>World-space axis-aligned box around the collider.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>Distance along the (unit) ray to where it enters the collider, if within maxDistance.</summary>
        internal abstract bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>World centre, world axes and half sizes along them (size scaled by lossyScale).</summary>
        private void GetBox(out Vector3 worldCenter, out Vector3[] axes, out float[] half)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            worldCenter = t.TransformPoint(center);
            axes = new Vector3[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            half = new float[] { Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f };
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 c;
                Vector3[] axes;
                float[] half;
                GetBox(out c, out axes, out half);
                Vector3 extent = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    extent.x += Math.Abs(axes[i].x) * half[i];
                    extent.y += Math.Abs(axes[i].y) * half[i];
                    extent.z += Math.Abs(axes[i].z) * half[i];
                }
                return new Bounds(c, extent * 2f);
            }
        }

        internal override bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            distance = 0f;
            Vector3 c;
            Vector3[] axes;
            float[] half;
            GetBox(out c, out axes, out half);
            Vector3 p = c - origin;
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                double e = Vector3.Dot(axes[i], p);
                double f = Vector3.Dot(axes[i], direction);
                if (Math.Abs(f) > 1e-9)
                {
                    double t1 = (e + half[i]) / f, t2 = (e - half[i]) / f;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    if (near > far)
                    {
                        return false;
                    }
                }
                else if (Math.Abs(e) > half[i])
                {
                    return false;
                }
            }
            // A ray starting inside the box does not hit it (as in Unity).
            if (near < 0 || near > maxDistance)
            {
                return false;
            }
            distance = (float)near;
            return true;
        }
    }

    /// <summary>A body moved by Physics.Step: gravity, AddForce, AddTorque, velocities and drag.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public Vector3 velocity = Vector3.zero;
        /// <summary>Radians per second, world axes.</summary>
        public Vector3 angularVelocity = Vector3.zero;
        public float maxAngularVelocity = 7f;

        private Vector3 m_force = Vector3.zero;
        private Vector3 m_torque = Vector3.zero;

        /// <summary>A continuous force (ForceMode.Force) applied at the next Physics.Step.</summary>
        public void AddForce(Vector3 force)
        {
            m_force += force;
        }

        /// <summary>A continuous torque applied at the next Physics.Step.</summary>
        public void AddTorque(Vector3 torque)
        {
            m_torque += torque;
        }

        /// <summary>
        /// Bodies here are only integrated. There is no collision response as in Unity, so they
        /// move straight through other colliders.
        /// </summary>
        internal void Step(float dt)
        {
            Transform t = transform;
            Vector3 acceleration = m_force / mass + (useGravity ? Physics.gravity : Vector3.zero);
            velocity = (velocity + acceleration * dt) * Math.Max(0f, 1f - drag * dt);

            // Box inertia from the BoxCollider (or a unit cube), on the body's own axes.
            BoxCollider box = GetComponent<BoxCollider>();
            Vector3 s = box != null ? Vector3.Scale(box.size, t.lossyScale) : Vector3.one;
            Vector3 inertia = new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
            Quaternion r = t.rotation;
            Vector3 local = Quaternion.Inverse(r) * m_torque;
            Vector3 alpha = r * new Vector3(Divide(local.x, inertia.x), Divide(local.y, inertia.y), Divide(local.z, inertia.z));
            angularVelocity = (angularVelocity + alpha * dt) * Math.Max(0f, 1f - angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
            m_force = m_torque = Vector3.zero;

            t.position = t.position + velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0f)
            {
                t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * t.rotation;
            }
        }

        private static float Divide(float a, float b)
        {
            return b > 0f ? a / b : 0f;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        /// <summary>The layer names by index (host table; the game expects Lane1..Lane7).</summary>
        public static string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water",
            null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };

        public int value;

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layerNames, layerName);
        }

        public static implicit operator LayerMask(int value)
        {
            LayerMask mask;
            mask.value = value;
            return mask;
        }
    }

    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        private static HashSet<ContactPair<Collider>> s_touching = new HashSet<ContactPair<Collider>>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest enabled collider on an active object in the mask, within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 direction = ray.direction.normalized;
            bool found = false;
            foreach (Collider collider in Colliders())
            {
                float distance;
                if ((layerMask & (1 << collider.gameObject.layer)) == 0
                    || !collider.Raycast(ray.origin, direction, maxDistance, out distance)
                    || (found && distance >= hitInfo.distance))
                {
                    continue;
                }
                found = true;
                hitInfo.collider = collider;
                hitInfo.distance = distance;
            }
            return found;
        }

        /// <summary>
        /// One physics step: moves every rigidbody on an active object, then sends OnTriggerEnter to
        /// both objects of each pair of boxes that began to overlap (at least one being a trigger).
        /// </summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.activeInHierarchy)
                {
                    bodies.AddRange(go.GetComponents<Rigidbody>());
                }
            }
            foreach (Rigidbody body in bodies)
            {
                body.Step(dt);
            }

            List<Collider> colliders = Colliders();
            HashSet<ContactPair<Collider>> touching = new HashSet<ContactPair<Collider>>();
            List<ContactPair<Collider>> entered = new List<ContactPair<Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unlike Unity, neither object needs a Rigidbody for a trigger pair. Overlap
                    // is also tested on the axis-aligned bounds rather than the oriented boxes, so
                    // rotated boxes can register contact before Unity would.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a.bounds, b.bounds))
                    {
                        continue;
                    }
                    ContactPair<Collider> pair = new ContactPair<Collider>(a, b);
                    touching.Add(pair);
                    if (!s_touching.Contains(pair))
                    {
                        entered.Add(pair);
                    }
                }
            }
            s_touching = touching;
            // Only OnTriggerEnter is sent. Unity also sends OnTriggerStay and OnTriggerExit for 3D
            // triggers.
            foreach (ContactPair<Collider> pair in entered)
            {
                if (pair.a == null || pair.b == null)
                {
                    continue;
                }
                TriggerMessages.Send(pair.a.gameObject, "OnTriggerEnter", pair.b);
                TriggerMessages.Send(pair.b.gameObject, "OnTriggerEnter", pair.a);
            }
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y
                && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        private static List<Collider> Colliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    if (collider.enabled)
                    {
                        result.Add(collider);
                    }
                }
            }
            return result;
        }
    }

    /// <summary>Two colliders in contact; (a, b) equals (b, a).</summary>
    internal struct ContactPair<T> : IEquatable<ContactPair<T>> where T : class
    {
        public readonly T a;
        public readonly T b;

        public ContactPair(T a, T b)
        {
            this.a = a;
            this.b = b;
        }

        public bool Equals(ContactPair<T> other)
        {
            return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b))
                || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
        }

        public override bool Equals(object obj)
        {
            return obj is ContactPair<T> && Equals((ContactPair<T>)obj);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }
    }

    /// <summary>Sends a trigger message (with the other collider) to the enabled MonoBehaviours of an object.</summary>
    internal static class TriggerMessages
    {
        public static void Send(GameObject target, string message, object other)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
            {
                if (behaviour != null && behaviour.enabled)
                {
                    Messages.Send(behaviour, message, other, true);
                }
            }
        }
    }
}
