// Stand-in for the Unity engine (UnityEngine.PrimitiveType): the shapes GameObject.CreatePrimitive is asked for.
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Cylinder
    }
}
