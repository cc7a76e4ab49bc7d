// Stand-in for the Unity engine (UnityEngine.Material): keeps float and colour properties by id (color is "_Color"), texture offset/scale and render queue; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        private Dictionary<int, float> _floats = new Dictionary<int, float>();
        private Dictionary<int, Color> _colors = new Dictionary<int, Color>();

        // The renderer whose own copy this is (see Renderer.material).
        internal Renderer Owner;

        // A blank material, for the host.
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _floats = new Dictionary<int, float>(source._floats);
            _colors = new Dictionary<int, Color>(source._colors);
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            renderQueue = source.renderQueue;
        }

        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor(ColorId); } set { SetColor(ColorId, value); } }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { _floats[nameID] = value; }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(Shader.PropertyToID(name), out value) ? value : 0f;
        }

        public void SetColor(int nameID, Color value) { _colors[nameID] = value; }

        // An unset colour reads as white.
        public Color GetColor(int nameID)
        {
            Color value;
            return _colors.TryGetValue(nameID, out value) ? value : Color.white;
        }
    }
}
