// Stand-in of Unity's GameObject: a named node holding components, with active state, tag and
// layer. Objects made by a scene builder (and what hangs under them, Resources templates and their
// clones) are placeholder-backed: GetComponent<T>() adds a missing concrete T on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;
        internal bool selfActive = true, placeholder, asset, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            placeholder = asset || Player.building;
            tr = new Transform();
            Attach(tr);
            if (!asset) Player.objects.Add(this);
        }

        /// <summary>
        /// Not Unity's: whether GetComponent may add a missing component here. A builder clears
        /// it on an object whose code walks up looking for a component that is not there (clones
        /// keep the value), so that it answers null as in Unity.
        /// </summary>
        public bool placeholderBacked { get { return placeholder; } set { placeholder = value; } }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            RefreshTree();
        }

        // Brings the lifecycle state (Awake, OnEnable/OnDisable, coroutines) of every behaviour in
        // this tree in line with the active flags.
        internal void RefreshTree()
        {
            if (Player.building || destroyed) return;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) b.Refresh();
            }
            foreach (Transform child in tr.children.ToArray()) child.gameObject.RefreshTree();
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return AddComponent(type, false); }

        internal Component AddComponent(Type type, bool fill)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                Player.behaviours.Add(b);
                if (fill && !Player.building) Player.FillFields(new List<Component> { c });
                if (!Player.building && !destroyed) b.Refresh();
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return placeholder && !destroyed && Addable(type) ? AddComponent(type, true) : null;
        }

        // What a placeholder may add: a concrete script or engine component.
        internal static bool Addable(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            foreach (Transform child in tr.children) child.gameObject.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Broadcast(string methodName, object value)
        {
            bool got = Deliver(methodName, value);
            foreach (Transform child in tr.children.ToArray()) got |= child.gameObject.Broadcast(methodName, value);
            return got;
        }

        // Calls the method on every script of this object (inactive objects get no messages).
        bool Deliver(string methodName, object value)
        {
            if (destroyed || !activeInHierarchy) return false;
            bool got = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed) got |= b.Receive(methodName, value);
            }
            return got;
        }

        // Finds an active object by name or "a/b/c" path; when nothing matches, makes a
        // placeholder root with that path.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Player.Live())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || name.StartsWith("/") && go.tr.parent != null) continue;
                Transform t = parts.Length == 1 ? go.tr : go.tr.Lookup(string.Join("/", parts, 1, parts.Length - 1), false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            GameObject root = new GameObject(parts[0]);
            root.placeholder = true;
            return parts.Length == 1 ? root : root.tr.Lookup(string.Join("/", parts, 1, parts.Length - 1), true).gameObject;
        }
    }
}
