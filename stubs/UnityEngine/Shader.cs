// Stand-in for the Unity engine (UnityEngine.Shader): gives each material property name a stable id.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            int id;
            if (!_ids.TryGetValue(name, out id))
            {
                id = _ids.Count + 1;
                _ids[name] = id;
            }
            return id;
        }
    }
}
