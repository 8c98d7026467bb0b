// Stands in for the Unity engine: UnityEngine.SceneManagement (scenes are built from EngineHost's scene table).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Runtime.activeScene }; }

        // During a frame the load happens at the end of that frame; outside a frame, at once.
        public static void LoadScene(string sceneName) { Runtime.LoadScene(sceneName); }
    }
}
