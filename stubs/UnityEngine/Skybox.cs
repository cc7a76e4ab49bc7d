// Stand-in for the Unity engine (UnityEngine.Skybox): keeps its material; nothing is drawn.
namespace UnityEngine
{
    public class Skybox : Behaviour
    {
        [SerializeField] private Material _material;

        public Material material { get { return _material; } set { _material = value; } }
    }
}
