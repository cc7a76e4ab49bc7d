// Stand-in for the Unity engine's script attributes (SerializeField, ExecuteInEditMode, RequireComponent): AddComponent adds the required components first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] m_types;

        public RequireComponent(Type requiredComponent) { m_types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_types = new[] { requiredComponent, requiredComponent2 }; }
    }
}
