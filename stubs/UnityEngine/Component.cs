// Plain stand-in for Unity's engine (UnityEngine): Component (attached to a GameObject) and Behaviour (enabled),
// with the lifecycle bookkeeping the frame loop uses (Awake once, OnEnable/OnDisable pairs, Start once).

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;
        internal bool awoken;
        internal bool started;
        internal bool enableSent;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner != null ? owner.transform : null; }
        }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            // Read-only in this stub; in Unity, Component.tag can also be set, which sets the
            // GameObject's tag.
            get { return owner.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return owner.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.SendMessage(methodName, value, options);
        }

        // Unity 4 shortcut properties.
        public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
        public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
        public Collider collider { get { return owner.GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return owner.GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return owner.GetComponent<ParticleSystem>(); } }
        public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }

        // Brings the component in line with its object's activeInHierarchy: Awake once, then OnEnable/OnDisable.
        internal void UpdateLifecycle(bool activeInHierarchy)
        {
            if (activeInHierarchy && !awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake", null, false);
            }
            bool shouldBeEnabled = activeInHierarchy && awoken && IsEnabled && !destroyed;
            if (shouldBeEnabled && !enableSent)
            {
                enableSent = true;
                Messages.Send(this, "OnEnable", null, false);
            }
            else if (!shouldBeEnabled && enableSent)
            {
                enableSent = false;
                Messages.Send(this, "OnDisable", null, false);
            }
        }
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (gameObject != null && awoken)
                {
                    UpdateLifecycle(gameObject.activeInHierarchy);
                }
            }
        }

        internal override bool IsEnabled
        {
            get { return enabledFlag; }
        }
    }
}
