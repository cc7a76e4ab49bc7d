// Stand-in for the Unity engine (UnityEngine.Resources): Load returns what the host registered under the path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object obj;
            return s_registered.TryGetValue(path, out obj) ? obj : null;
        }
    }
}
