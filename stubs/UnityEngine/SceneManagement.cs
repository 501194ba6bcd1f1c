// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the builders registered
// with Host, and loaded over frames.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.LoadAsync(sceneBuildIndex);
    }
}
