// Stand-in for the Unity engine's host side (what the editor and player do around the scripts): scenes, prefabs and resources registered by the caller, the frame loop, input and application events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Seconds of unscaled time per frame.
        public static float FrameTime { get; set; } = 1f / 60f;

        // The builder creates the scene's objects; they get Awake/OnEnable once it returns. Index = registration order.
        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.Scenes.ContainsKey(name)) Engine.SceneOrder.Add(name);
            Engine.Scenes[name] = build;
        }

        // A GameObject registered here becomes an inert prefab.
        public static void RegisterResource(string path, Object obj)
        {
            if (obj is GameObject) ((GameObject)obj).transform.root.gameObject.m_isPrefab = true;
            Resources.s_registered[path] = obj;
        }

        // An inert root: it and whatever is parented under it get no messages and are not found, until instantiated.
        // Parent a child before adding its components, so that they never get Awake.
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_isPrefab = true;
            return go;
        }

        // Sets a field by name, private [SerializeField] ones of base classes too, as the editor does.
        public static void SetField(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) continue;
                f.SetValue(target, value);
                return;
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // One frame: Start, FixedUpdate + physics, Update, coroutines, LateUpdate, then destruction and level loads.
        public static void Step() { Engine.Step(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        // Start for the scripts that haven't had it yet: the host runs it before a command's input reaches the game, as touches only arrive after start-up.
        public static void RunStarts() { Engine.RunStarts(); }

        // The key is down and held during the next frame.
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // Application.LoadLevel, then a frame so that the load happens.
        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
            Engine.Step();
        }

        // What a UI camera does under a touch: the message goes to every script on the object, as SendMessage does.
        public static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Engine.Send(b, method, arg);
        }

        public static void Send(GameObject go, string method)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Engine.Send(b, method);
        }

        public static void Focus(bool focused) { Engine.SendToAll("OnApplicationFocus", focused); }

        // OnApplicationQuit to all, then (as Unity quits) every live object is destroyed, and PlayerPrefs are saved.
        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit", null);
            Engine.DestroyAll(false);
            PlayerPrefs.Save();
        }

        // For tests: everything destroyed (prefabs and DontDestroyOnLoad objects too), registrations cleared, time and settings back to their start.
        public static void Reset()
        {
            Engine.DestroyAll(true);
            Engine.Clear();
            Resources.s_registered.Clear();
            PlayerPrefs.Reset();
            Application.Reset();
            Input.Reset();
            Time.Reset();
            Random.Reset();
            FrameTime = 1f / 60f;
            SetScreen(960, 640);
        }

        // Live (not prefab, not destroyed) objects, active or not; a copy, so callers may create or destroy while going through it.
        public static IEnumerable<GameObject> LiveObjects
        {
            get
            {
                List<GameObject> live = new List<GameObject>();
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.IsLive) live.Add(go);
                }
                return live;
            }
        }
    }
}
