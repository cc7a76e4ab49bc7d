// Stand-in for the Unity engine's Instantiate: copies a hierarchy as Unity's serialisation would (serialized fields copied, references inside the copy pointed at the copies), and fills serialized fields as deserialisation leaves them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> s_copiedFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (original is Component) source = ((Component)original).gameObject;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> components = new List<Component>();
            GameObject root = CopyStructure(source, null, map, components);
            root.name = source.name + "(Clone)";
            root.transform.m_localPosition = position ?? source.transform.position;
            root.transform.m_localRotation = rotation ?? source.transform.rotation;
            foreach (Component c in components) CopyFields(c, (Component)map[c], map);
            Engine.SyncTree(root);
            return map[original];
        }

        // New objects and components of the same types (constructors run, so field initialisers hold), no messages yet.
        private static GameObject CopyStructure(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> components)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            t.m_localPosition = source.transform.m_localPosition;
            t.m_localRotation = source.transform.m_localRotation;
            t.m_localScale = source.transform.m_localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                map[c] = copy.Attach(c.GetType());
                components.Add(c);
            }
            foreach (Transform child in source.transform.m_children) CopyStructure(child.gameObject, t, map, components);
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(source.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(source), map, 0, out value)) f.SetValue(copy, value);
            }
            if (source is Behaviour) ((Behaviour)copy).m_enabled = ((Behaviour)source).m_enabled;
            InitSerialized(copy);
        }

        // What a copy takes: every field of a stand-in component (this assembly), as Unity's own components keep
        // their state; the serialized fields of scripts and [Serializable] classes. Never delegates or events.
        private static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_copiedFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; !IsEngineBase(t) && t != typeof(ValueType); t = t.BaseType)
            {
                bool all = typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if ((all || IsSerialized(f)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_copiedFields[type] = fields;
            return fields;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // A project type marked [Serializable] (not one of .NET's own, such as List or Dictionary).
        private static bool IsSerializableClass(Type t)
        {
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !t.FullName.StartsWith("System.");
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        // The copied value: Objects remapped into the copy, arrays, lists and [Serializable] classes copied deeply, values as they are.
        private static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || value is string) return true;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped)) result = mapped;
                return true;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum) return true;
            if (value is Delegate || depth > MaxDepth) return false;
            // Each element is copied by these same rules, so nested lists and arrays of arrays
            // come through the copy. Unity's serializer does not support such fields, so there the
            // clone keeps the field's initial value instead.
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    if (TryCopy(source.GetValue(i), map, depth + 1, out item)) array.SetValue(item, i);
                }
                result = array;
                return true;
            }
            if (IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object element in (IList)value)
                {
                    object item;
                    list.Add(TryCopy(element, map, depth + 1, out item) ? item : null);
                }
                result = list;
                return true;
            }
            if (IsSerializableClass(t))
            {
                // The value's own runtime type is rebuilt, so a derived instance held in a
                // base-typed field stays derived. Without SerializeReference, Unity serializes it
                // as the field's declared type and loses the derived fields.
                object copy = t.IsValueType ? value : New(t);
                foreach (FieldInfo f in CopiedFields(t))
                {
                    object item;
                    if (TryCopy(f.GetValue(value), map, depth + 1, out item)) f.SetValue(copy, item);
                }
                result = copy;
                return true;
            }
            return t.IsValueType;
        }

        private static object New(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // As Unity's deserialisation leaves a script: serialized strings, arrays, lists and [Serializable] classes are never null.
        internal static void InitSerialized(object target) { InitSerialized(target, 0); }

        private static void InitSerialized(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in CopiedFields(target.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) value = Activator.CreateInstance(ft);
                    else if (IsSerializableClass(ft) && !ft.IsAbstract) value = New(ft);
                    else continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(ft) && !ft.IsValueType) InitSerialized(value, depth + 1);
            }
        }
    }
}
