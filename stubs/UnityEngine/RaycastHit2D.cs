// Stand-in for the Unity engine (UnityEngine.RaycastHit2D): the result of a Physics2D cast; true when something was hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        private Collider2D _collider;
        private Vector2 _point;

        internal RaycastHit2D(Collider2D collider, Vector2 point) { _collider = collider; _point = point; }

        public Collider2D collider { get { return _collider; } }

        public Vector2 point { get { return _point; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit._collider != null; }
    }
}
