// Stand-in for the Unity engine (UnityEngine.Object): base of every engine object, with Unity's "fake null" for destroyed objects, Instantiate, Destroy and the object searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;

        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        private string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return m_id; }

        // A destroyed object equals null (as in Unity); otherwise identity.
        public override bool Equals(object other)
        {
            if (other == null) return m_destroyed;
            return ReferenceEquals(this, other);
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // A plain copy for assets (materials, clips...): they have no hierarchy.
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_id = ++s_nextId;
            copy.m_destroyed = false;
            copy.name = name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        // Takes effect at the end of the frame (or t seconds later); destroying a component removes just it.
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

        // Marks the object's root so that level loads keep it.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component) go = ((Component)target).gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        // Active, live objects only (not prefabs, not inactive ones).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy) continue;
                if (go is T) found.Add((T)(Object)go);
                foreach (Component c in go.m_components)
                {
                    if (c is T) found.Add((T)(Object)c);
                }
            }
            return found.ToArray();
        }
    }
}
