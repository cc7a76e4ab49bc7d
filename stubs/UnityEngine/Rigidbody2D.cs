// Stand-in for the Unity engine (UnityEngine.Rigidbody2D): a 2D body that Physics2D.Simulate moves by gravity, forces and velocity each fixed step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField]
        private float _mass = 1f;
        [SerializeField]
        private float _gravityScale = 1f;
        [SerializeField]
        private bool _isKinematic;
        [SerializeField]
        private bool _fixedAngle;

        private Vector2 _velocity;
        private float _angularVelocity;
        private Vector2 _force;

        public float mass { get { return _mass; } set { _mass = value; } }

        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }

        /// <summary>A kinematic body keeps its velocity but is neither moved nor pushed.</summary>
        public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }

        public bool fixedAngle { get { return _fixedAngle; } set { _fixedAngle = value; if (value) _angularVelocity = 0f; } }

        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }

        /// <summary>Degrees per second around z.</summary>
        public float angularVelocity { get { return _angularVelocity; } set { _angularVelocity = _fixedAngle ? 0f : value; } }

        /// <summary>The body's place is its transform's; setting it keeps the transform's z.</summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (_isKinematic) return;
            if (mode == ForceMode2D.Impulse) _velocity += force / _mass;
            else _force += force;
        }

        /// <summary>Only the linear part is applied: the scripts keep these bodies upright while they can be hit.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
        }

        internal bool IsDynamic { get { return !_isKinematic; } }

        internal void Step(float dt)
        {
            _velocity += (Physics2D.gravity * _gravityScale + _force / _mass) * dt;
            _force = Vector2.zero;
            Transform t = transform;
            t.position = t.position + (Vector3)(_velocity * dt);
            if (!_fixedAngle && _angularVelocity != 0f)
                t.rotation = Quaternion.Euler(0f, 0f, _angularVelocity * dt) * t.rotation;
        }

        /// <summary>Moves the body out of a solid collider along normal and drops the velocity into it.</summary>
        internal void PushOut(Vector2 normal, float depth)
        {
            if (depth > Physics2D.CONTACT_SLOP)
                transform.position = transform.position + (Vector3)(normal * (depth - Physics2D.CONTACT_SLOP));
            float into = Vector2.Dot(_velocity, normal);
            if (into < 0f) _velocity -= normal * into;
        }
    }
}
