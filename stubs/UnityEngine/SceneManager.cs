// Stand-in for Unity's SceneManager: the scene is swapped at the end of the frame for the one that
// the host registered under that name (EngineHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
        }
    }
}
