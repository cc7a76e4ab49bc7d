// Stand-in for the Unity engine (UnityEngine.Rigidbody): a 3D body that holds its values and moves its transform only when told; nothing simulates it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField]
        private float _mass = 1f;
        [SerializeField]
        private bool _isKinematic;
        private Vector3 _velocity;

        public float mass { get { return _mass; } set { _mass = value; } }

        public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }

        public Vector3 velocity { get { return _velocity; } set { _velocity = value; } }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }
}
