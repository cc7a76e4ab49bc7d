// Stand-in for the Unity engine (UnityEngine.TrailRenderer): keeps its trail time and width; nothing is drawn.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        [SerializeField] private float _time = 5f;
        [SerializeField] private float _startWidth = 1f;

        public float time { get { return _time; } set { _time = value; } }
        public float startWidth { get { return _startWidth; } set { _startWidth = value; } }
    }
}
