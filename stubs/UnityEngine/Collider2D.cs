// Stand-in for the Unity engine (UnityEngine.Collider2D): the base of the 2D shapes that Physics2D tests, in world space.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        [SerializeField]
        private bool _isTrigger;
        [SerializeField]
        private Vector2 _offset;

        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }

        /// <summary>The shape's centre in the object's local space.</summary>
        public Vector2 offset { get { return _offset; } set { _offset = value; } }

        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                return new Bounds(new Vector3(s.center.x, s.center.y, transform.position.z), new Vector3(s.half.x * 2f, s.half.y * 2f, 0f));
            }
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent, which the collider moves with.</summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool IsLive { get { return enabled && gameObject.activeInHierarchy; } }

        internal abstract Shape2D WorldShape();

        /// <summary>The offset scaled and turned with the transform, in world space.</summary>
        protected Vector2 WorldCenter()
        {
            Vector3 s = transform.lossyScale;
            return transform.position + transform.rotation * new Vector3(_offset.x * s.x, _offset.y * s.y, 0f);
        }
    }

    /// <summary>A collider in world space: a circle, or an axis-aligned box (rotation is not applied to boxes).</summary>
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 center;
        public Vector2 half;
        public float radius;
    }
}
