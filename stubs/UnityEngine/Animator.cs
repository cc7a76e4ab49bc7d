// Stand-in for the Unity engine (UnityEngine.Animator): keeps its speed and the parameters set on it; no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private float _speed = 1f;
        [SerializeField] private bool _applyRootMotion = true;

        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float speed { get { return _speed; } set { _speed = value; } }
        public bool applyRootMotion { get { return _applyRootMotion; } set { _applyRootMotion = value; } }

        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }
    }
}
