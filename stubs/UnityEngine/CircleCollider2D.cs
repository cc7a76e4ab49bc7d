// Stand-in for the Unity engine (UnityEngine.CircleCollider2D): a circle of radius at offset, scaled by the larger of the transform's x and y scale.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float _radius = 0.5f;

        public float radius { get { return _radius; } set { _radius = value; } }

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Shape2D shape = new Shape2D();
            shape.circle = true;
            shape.center = WorldCenter();
            shape.radius = _radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            shape.half = new Vector2(shape.radius, shape.radius);
            return shape;
        }
    }
}
