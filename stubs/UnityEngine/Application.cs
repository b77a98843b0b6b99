// Stand-in for UnityEngine.Application: platform (set by the host), level loading through Engine's scenes.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The game's own build target by default; the host may set another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// Always true in this stub, while Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static string loadedLevelName { get; private set; } = "";

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.LoadLevel(name);
            return new AsyncOperation();
        }

        /// <summary>No browser here: nothing opens.</summary>
        public static void OpenURL(string url)
        {
        }

        internal static void SetLoadedLevel(string name)
        {
            loadedLevelName = name;
        }

        internal static void ResetState()
        {
            platform = RuntimePlatform.Android;
            loadedLevelName = "";
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.LoadResource(path);
        }

        public static Object Load(string path, System.Type systemTypeInstance)
        {
            Object o = Engine.LoadResource(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded in this stub, unlike Unity.
            return new AsyncOperation();
        }
    }
}
