// Plain stand-in for Unity's engine (UnityEngine): GameObject with components, tag, layer, activation
// (Awake/OnEnable/OnDisable), lookups by name and tag, and SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        private bool activeFlag = true;
        private bool activeInHierarchyNow = true;

        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a script assigns a tag that is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted as a layer here. Unity only takes layers 0 to 31 and reports an
        /// error for other values.
        /// </summary>
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Engine.Register(this);
        }

        internal List<Component> ComponentList
        {
            get { return components; }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeInHierarchyNow; }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
            {
                return;
            }
            activeFlag = value;
            RefreshActive();
        }

        internal void SetActiveSilently(bool value)
        {
            activeFlag = value;
        }

        // Recomputes activeInHierarchy for this object and its children and sends Awake/OnEnable/OnDisable.
        internal void RefreshActive()
        {
            Transform p = ownTransform.parent;
            bool now = activeFlag && (p == null || p.gameObject.activeInHierarchy);
            activeInHierarchyNow = now;
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && c.gameObject == this)
                {
                    c.UpdateLifecycle(now);
                }
            }
            foreach (Transform child in ownTransform.ChildList.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            if (destroyed)
            {
                return null;
            }
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            if (!destroyed)
            {
                foreach (Component c in components)
                {
                    if (!c.destroyed && c is T)
                    {
                        found.Add((T)c);
                    }
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (destroyed || (!includeInactive && !activeInHierarchy))
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in ownTransform.ChildList)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type componentType)
        {
            Component c = AttachComponent(componentType);
            c.UpdateLifecycle(activeInHierarchy);
            return c;
        }

        // Creates and attaches a component without sending any message.
        internal Component AttachComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return ownTransform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
        }

        /// <summary>
        /// options is never read here. In Unity, RequireReceiver logs an error when no script has
        /// the method, and DontRequireReceiver keeps quiet.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        Messages.Send(c, methodName, value, true);
                    }
                }
            }
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy || go.name != first)
                {
                    continue;
                }
                if (slash < 0)
                {
                    if (!name.StartsWith("/") || go.transform.parent == null)
                    {
                        return go;
                    }
                    continue;
                }
                if (go.transform.parent != null)
                {
                    continue;
                }
                Transform t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null here. Unity throws instead when the tag is not
        /// defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives an empty array here. Unity throws instead when the
        /// tag is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        // Unity 4 shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }
}
