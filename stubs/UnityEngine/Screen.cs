// Stand-in for the Unity engine (UnityEngine.Screen): the screen size the host sets, and flags that only hold their values.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
    }
}
