// Stand-in for the Unity engine (UnityEngine.ForceMode, UnityEngine.ForceMode2D): how a force is applied to a body.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum ForceMode2D { Force, Impulse }
}
