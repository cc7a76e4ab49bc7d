// Stand-in for the Unity engine (UnityEngine.LayerMask): a bit per layer, and the project's fixed table of layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own from 8 on.
        private static readonly string[] sNames = {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "HitableObject", "Drop", "Player", "Blocker", "Floor", "EnemySearchTrigger", "GUI", "EnvironmentGen"
        };

        private int _mask;

        public int value { get { return _mask; } set { _mask = value; } }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < sNames.Length; i++)
                if (sNames[i] != null && sNames[i] == layerName) return i;
            return -1;
        }

        public static implicit operator int(LayerMask mask) { return mask._mask; }

        public static implicit operator LayerMask(int bits) { LayerMask m = new LayerMask(); m._mask = bits; return m; }
    }
}
