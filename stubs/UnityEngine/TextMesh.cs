// Stand-in for the Unity engine (UnityEngine.TextMesh): keeps its text; nothing is drawn.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] private string _text = string.Empty;

        public string text { get { return _text; } set { _text = value; } }
    }
}
