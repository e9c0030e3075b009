// Stand-in for Unity's SceneManager: scenes are builders registered with EngineHost. Loading one
// destroys the scene's roots and runs its builder at the end of the current frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) => EngineHost.RequestScene(sceneName);
    }
}
