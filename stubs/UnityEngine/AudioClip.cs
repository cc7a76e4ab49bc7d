// Stand-in for the Unity engine (UnityEngine.AudioClip): a named sound with a length in seconds and no samples; the host builds them as `new AudioClip { name = "Boop", length = 0.3f }`.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
