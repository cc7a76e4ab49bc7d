// Stand-in for the Unity engine (UnityEngine.AnimationClip): a named clip with a length in seconds; the host builds them as `new AnimationClip { name = "Open", length = 0.5f }`.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
