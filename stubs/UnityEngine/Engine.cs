// Stand-in for the Unity engine's player loop: the object registry, message dispatch by name, the frame order, end-of-frame destruction and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<string> SceneOrder = new List<string>();
        // True while a scene builder runs: its objects get Awake/OnEnable once it is done.
        internal static bool Building;
        internal static string PendingLevel;

        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> s_timedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, bool), (MethodInfo, bool)> s_methods = new Dictionary<(Type, string, bool), (MethodInfo, bool)>();

        #region Messages

        // The most derived method of that name taking no argument (or, when an argument is given, preferably one), and whether it takes it.
        private static (MethodInfo, bool) FindMethod(Type type, string name, bool withArg)
        {
            (MethodInfo, bool) cached;
            if (s_methods.TryGetValue((type, name, withArg), out cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && found == null) found = m;
                    else if (n == 1 && withArg) found = m;
                }
            }
            cached = (found, found != null && found.GetParameters().Length == 1);
            s_methods[(type, name, withArg)] = cached;
            return cached;
        }

        internal static void Send(MonoBehaviour b, string name) { Send(b, name, null, false); }

        internal static void Send(MonoBehaviour b, string name, object arg) { Send(b, name, arg, true); }

        // A script's exception is logged and the game goes on; a returned IEnumerator runs as a coroutine.
        private static void Send(MonoBehaviour b, string name, object arg, bool withArg)
        {
            (MethodInfo m, bool takesArg) = FindMethod(b.GetType(), name, withArg);
            if (m == null) return;
            try
            {
                object[] args = takesArg ? new object[] { arg } : null;
                object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message that returns an IEnumerator starts as a coroutine, Awake and Update
                // included. Unity runs Start and event messages such as OnCollisionEnter2D this
                // way, but never Awake or Update.
                if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Sends to every awoken behaviour on an active live object (enabled or not), like OnLevelWasLoaded or OnApplicationQuit.
        internal static void SendToAll(string name, object arg)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (!b.m_destroyed && b.m_awoken && b.m_gameObject.IsLive && b.m_gameObject.activeInHierarchy) Send(b, name, arg);
            }
        }

        #endregion

        #region Life cycle

        // Brings a behaviour's messages in line with its state: Awake when first active, OnEnable/OnDisable as it turns on/off.
        internal static void Sync(MonoBehaviour b)
        {
            if (Building || b.m_destroyed || !b.m_gameObject.IsLive) return;
            if (!b.m_gameObject.activeInHierarchy)
            {
                if (b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    Send(b, "OnDisable");
                }
                StopCoroutines(b);
                return;
            }
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                Send(b, "Awake");
            }
            bool want = b.m_enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy;
            if (want && !b.m_onEnabled)
            {
                b.m_onEnabled = true;
                Send(b, "OnEnable");
            }
            else if (!want && b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void SyncTree(GameObject go)
        {
            if (Building) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour) Sync((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.m_children.ToArray()) SyncTree(child.gameObject);
        }

        private static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in Coroutines)
            {
                if (ReferenceEquals(c.m_owner, b)) c.m_done = true;
            }
        }

        #endregion

        #region Frame

        internal static void Step()
        {
            Input.BeginFrame();
            Time.BeginFrame();
            RunStarts();
            while (Time.TakeFixedStep())
            {
                Broadcast("FixedUpdate");
                try
                {
                    Physics2D.Simulate(Time.fixedDeltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                Time.s_inFixedStep = false;
            }
            Broadcast("Update");
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (c.m_owner.m_destroyed) c.m_done = true;
                else c.Advance();
            }
            Broadcast("LateUpdate");
            // No rendering or OnGUI pass follows LateUpdate here, while in Unity both come between
            // LateUpdate and the frame's end.
            EndOfFrame();
        }

        // Start for every enabled script that hasn't had it: before a frame, and before a touch reaches the scripts.
        internal static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.m_destroyed || !b.m_onEnabled || b.m_started) continue;
                b.m_started = true;
                Send(b, "Start");
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.m_started && b.m_onEnabled && !b.m_destroyed) Send(b, message);
            }
        }

        private static void EndOfFrame()
        {
            ProcessDestroys();
            if (PendingLevel != null) LoadPendingLevel();
            Objects.RemoveAll(g => g.m_destroyed);
            Behaviours.RemoveAll(b => b.m_destroyed);
            Coroutines.RemoveAll(c => c.m_done);
        }

        #endregion

        #region Destruction

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            if (delay > 0f) s_timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            else if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
        }

        private static void ProcessDestroys()
        {
            for (int i = s_timedDestroys.Count - 1; i >= 0; i--)
            {
                if (Time.time < s_timedDestroys[i].Value) continue;
                s_destroyQueue.Add(s_timedDestroys[i].Key);
                s_timedDestroys.RemoveAt(i);
            }
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        // OnDisable and OnDestroy for the scripts (a whole hierarchy for a GameObject), then the objects read as null.
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
                    }
                }
                foreach (GameObject g in tree)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.m_components) c.m_destroyed = true;
                }
                Transform parent = go.transform.m_parent;
                if (!ReferenceEquals(parent, null)) parent.m_children.Remove(go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component of a GameObject is not allowed: " + obj.name);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
                c.m_destroyed = true;
                c.m_gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_children) CollectTree(child.gameObject, tree);
        }

        private static void Teardown(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Send(b, "OnDisable");
            }
            if (b.m_awoken) Send(b, "OnDestroy");
        }

        // Destroys the live roots (all roots, prefabs included, when everything is asked for).
        internal static void DestroyAll(bool everything)
        {
            for (int pass = 0; pass < 5; pass++)
            {
                foreach (GameObject go in Objects.ToArray())
                {
                    if (go.m_destroyed || !ReferenceEquals(go.transform.m_parent, null)) continue;
                    if (everything || !go.m_isPrefab) DestroyNow(go);
                }
                ProcessDestroys();
            }
            Objects.RemoveAll(g => g.m_destroyed);
            Behaviours.RemoveAll(b => b.m_destroyed);
            Coroutines.RemoveAll(c => c.m_done);
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            Objects.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            Scenes.Clear();
            SceneOrder.Clear();
            s_destroyQueue.Clear();
            s_timedDestroys.Clear();
            PendingLevel = null;
            Building = false;
        }

        #endregion

        #region Levels

        // Unity's LoadLevel at the end of the frame: every live root not kept by DontDestroyOnLoad goes, the new scene is built, then OnLevelWasLoaded.
        private static void LoadPendingLevel()
        {
            string name = PendingLevel;
            PendingLevel = null;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_destroyed || !ReferenceEquals(go.transform.m_parent, null) || go.m_isPrefab || go.m_dontDestroy) continue;
                DestroyNow(go);
            }
            ProcessDestroys();
            int index = SceneOrder.IndexOf(name);
            Application.loadedLevelName = name;
            Building = true;
            try
            {
                Scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Building = false;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_destroyed && ReferenceEquals(go.transform.m_parent, null)) SyncTree(go);
            }
            SendToAll("OnLevelWasLoaded", index);
            Application.isLoadingLevel = false;
            ProcessDestroys();
        }

        #endregion
    }
}
