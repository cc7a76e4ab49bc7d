// Stand-in for the Unity engine (UnityEngine.Renderer, SkinnedMeshRenderer): holds its material and enabled flag; its bounds are a unit box around the transform, scaled by it. Nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material _sharedMaterial;
        [SerializeField] private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material sharedMaterial
        {
            get { return _sharedMaterial; }
            set { _sharedMaterial = value; }
        }

        // The first read makes this renderer its own copy of the shared material (a blank one when none is set); a clone of the renderer makes its own again.
        public Material material
        {
            get
            {
                if (_sharedMaterial == null || _sharedMaterial.Owner != this)
                {
                    _sharedMaterial = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material();
                    _sharedMaterial.Owner = this;
                }
                return _sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
