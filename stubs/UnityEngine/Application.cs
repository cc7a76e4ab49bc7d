// Stand-in for the Unity engine (UnityEngine.Application, NetworkReachability, RuntimePlatform): level loading by registered scene name, the log callback, and the settings the scripts read.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_logCallback;

        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The game is built for phones: the host plays an Android device.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        // The load happens at the end of the frame (see Engine).
        public static void LoadLevel(string name)
        {
            if (!Engine.Scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
                return;
            }
            Engine.PendingLevel = name;
            isLoadingLevel = true;
        }

        // Unity 4: one handler; null removes it.
        public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        internal static void Reset()
        {
            s_logCallback = null;
            loadedLevelName = "";
            isLoadingLevel = false;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
