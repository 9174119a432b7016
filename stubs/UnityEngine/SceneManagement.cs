// Stand-in for the Unity engine's SceneManager: a scene is built by the builder that the host
// registered under its name (Engine.RegisterScene), after the frame that asked for it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadSceneAsync(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveSceneName };
        }
    }
}
