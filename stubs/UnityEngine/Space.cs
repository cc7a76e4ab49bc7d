// Stand-in for the Unity engine (UnityEngine.Space): the frame Transform.Rotate works in.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
