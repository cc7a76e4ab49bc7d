// Stand-in for the Unity engine (UnityEngine.BoxCollider2D): a box of size at offset, scaled by the transform.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2 _size = new Vector2(1f, 1f);

        public Vector2 size { get { return _size; } set { _size = value; } }

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Shape2D shape = new Shape2D();
            shape.center = WorldCenter();
            shape.half = new Vector2(System.Math.Abs(_size.x * s.x), System.Math.Abs(_size.y * s.y)) * 0.5f;
            return shape;
        }
    }
}
