// Stand-in for the Unity engine (UnityEngine.Collider): a 3D collider that only keeps its enabled switch; there is no 3D physics here.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }
}
