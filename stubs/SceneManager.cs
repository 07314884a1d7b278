// A stand-in for the Unity engine: scenes come from the build list that the program playing the engine's part fills.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        /// <summary>
        /// An unknown name loads nothing inside a frame and throws outside one, where Unity only
        /// logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.IndexOf(sceneName));

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
