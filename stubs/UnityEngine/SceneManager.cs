// Stand-in for Unity's scene management: scenes are not written, so each loaded scene starts empty; at the end of the
// frame every root object not kept by DontDestroyOnLoad is destroyed and sceneLoaded fires.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return "Scene" + buildIndex; } }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return active; }

        internal static void Loaded(int index)
        {
            active = new Scene { buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset() { active = new Scene(); sceneLoaded = null; }
    }
}
