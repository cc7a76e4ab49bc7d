// Stand-in for the Unity engine (UnityEngine.GameObject): a named object holding components, active or not, with the component and object searches the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isPrefab;
        internal bool m_dontDestroy;
        private readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = (Transform)Attach(typeof(Transform));
            Engine.Objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        // An object under a prefab root is inert: no messages, not found, kept by level loads.
        internal bool IsPrefab { get { return m_transform.root.gameObject.m_isPrefab; } }
        internal bool IsLive { get { return !m_destroyed && !IsPrefab; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_transform.m_parent;
                return m_activeSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        // Clips here hold no curves (only a length), so sampling one changes nothing.
        public void SampleAnimation(AnimationClip clip, float time) { }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.SyncTree(this);
        }

        #region Components

        // Creates and attaches a component without sending any message.
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour) Engine.Behaviours.Add((MonoBehaviour)c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in req.m_types)
                {
                    if (!t.IsAbstract && GetComponent(t) == null) AddComponent(t);
                }
            }
            Component c = Attach(componentType);
            // Objects authored in a scene or prefab come out of Unity's deserialisation with their serialized fields set.
            if (Engine.Building || IsPrefab) Cloner.InitSerialized(c);
            if (c is MonoBehaviour) Engine.Sync((MonoBehaviour)c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found, true, false);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, true, includeInactive);
            return found.ToArray();
        }

        // Depth first, this object first; inactive objects are skipped unless includeInactive.
        private void Collect<T>(List<T> found, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            if (!children) return;
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.Collect(found, true, includeInactive);
            }
        }

        // Calls the method on each enabled MonoBehaviour of this object (0 or 1 argument); used for physics messages.
        internal void SendToBehaviours(string method, object arg)
        {
            foreach (Component c in m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_onEnabled) Engine.Send(b, method, arg);
            }
        }

        #endregion

        #region Searches

        // By name, or by path "a/b/c" (a leading '/' asks for a root); active live objects only.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.m_parent;
                    match = !ReferenceEquals(t, null) && t.name == parts[i];
                }
                if (match && name.StartsWith("/") && !ReferenceEquals(t.m_parent, null)) match = false;
                if (match) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.IsLive && go.activeInHierarchy && go.tag == tag) return go;
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<Renderer>();
            go.AddComponent<Collider>();
            return go;
        }

        #endregion
    }
}
