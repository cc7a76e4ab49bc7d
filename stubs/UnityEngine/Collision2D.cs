// Stand-in for the Unity engine (UnityEngine.Collision2D): what OnCollisionEnter2D receives; the scripts read none of it.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D() { }
    }
}
