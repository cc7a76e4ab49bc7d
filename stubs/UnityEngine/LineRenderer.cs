// Stand-in for the Unity engine (UnityEngine.LineRenderer): keeps the positions set on it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] private List<Vector3> _positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetPosition(int index, Vector3 position)
        {
            while (_positions.Count <= index) _positions.Add(Vector3.zero);
            _positions[index] = position;
        }
    }
}
