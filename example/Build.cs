// The builder's small vocabulary: objects, prefabs and components with their serialized fields set, as the Unity editor's inspector does.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A new object under parent (a prefab part when the parent belongs to a prefab). It is parented
    /// before any component is added, so prefab parts never wake.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, int layer = -1)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        if (layer >= 0) go.layer = layer;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// An inert prefab root on a layer; it wakes only as a clone.
    /// </summary>
    public static GameObject Prefab(string name, int layer = 0)
    {
        GameObject go = Host.CreatePrefab(name);
        go.layer = layer;
        return go;
    }

    /// <summary>
    /// Adds a component and sets its fields or properties: name, value, name, value...
    /// </summary>
    public static T Add<T>(this GameObject go, params object[] fields) where T : Component
    {
        return go.AddComponent<T>().Set(fields);
    }

    /// <summary>
    /// The component that RequireComponent already added, or a new one, with its fields set.
    /// </summary>
    public static T Get<T>(this GameObject go, params object[] fields) where T : Component
    {
        T c = go.GetComponent<T>();
        return (c != null ? c : go.AddComponent<T>()).Set(fields);
    }

    /// <summary>
    /// A [Serializable] value (a spawner, a pop stat, a min/max range) with its fields set.
    /// </summary>
    public static T New<T>(params object[] fields) where T : class
    {
        return ((T)Activator.CreateInstance(typeof(T), true)).Set(fields);
    }

    public static T Set<T>(this T target, params object[] fields) where T : class
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            string name = (string)fields[i];
            object value = fields[i + 1];
            PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanWrite) p.SetValue(target, Convert(value, p.PropertyType));
            else Host.SetField(target, name, Convert(value, FieldType(target.GetType(), name)));
        }
        return target;
    }

    private static Type FieldType(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f.FieldType;
        }
        return null;
    }

    // Numbers as the inspector takes them: 2 into a float field is 2f.
    private static object Convert(object value, Type type)
    {
        if (value != null && type != null && type.IsPrimitive && value.GetType() != type && value is IConvertible) return System.Convert.ChangeType(value, type);
        return value;
    }

    public static CustomMidevik.MinMaxFloatValue Range(float min, float max)
    {
        return New<CustomMidevik.MinMaxFloatValue>("_min", min, "_max", max);
    }

    public static CustomMidevik.MinMaxIntValue Range(int min, int max)
    {
        return New<CustomMidevik.MinMaxIntValue>("_min", min, "_max", max);
    }

    #region UI

    public static UILabel Label(GameObject parent, string name, string text)
    {
        return Obj(name, parent).Add<UILabel>("text", text);
    }

    /// <summary>
    /// A touch button: the project's Button with a caption (its label shows on the screen under the
    /// button's name).
    /// </summary>
    public static Button Btn(GameObject parent, string name, string caption)
    {
        GameObject go = Obj(name, parent);
        go.Add<UILabel>("text", caption);
        return go.Add<Button>();
    }

    public static T Bar<T>(GameObject parent, string name, float value) where T : UIProgressBar
    {
        GameObject go = Obj(name, parent);
        return go.Add<T>("value", value, "foregroundWidget", Obj(name + "Fill", go).Add<UISprite>());
    }

    #endregion

    #region Blank art

    /// <summary>
    /// An Animation with one empty clip of a length, for scripts that time themselves by it.
    /// </summary>
    public static Animation Anim(GameObject go, string clip, float length)
    {
        return go.Add<Animation>("clip", new AnimationClip { name = clip, length = length });
    }

    public static AudioClip Song(string name)
    {
        return new AudioClip { name = name, length = 60f };
    }

    public static AudioClipMidevik Sfx(string name)
    {
        return New<AudioClipMidevik>("_clip", new AudioClip { name = name, length = 0.25f });
    }

    public static AudioClipMidevik[] Sfxs(string name)
    {
        return new[] { Sfx(name) };
    }

    #endregion
}
