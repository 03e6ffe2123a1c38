// Stand-in for Unity's scene loading: loading a scene destroys every object but those kept with
// DontDestroyOnLoad and makes the scene active. No scene file is read.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "City", buildIndex = 0 };

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneAt(int index) => active;

        public static void LoadScene(string sceneName) =>
            Load(new Scene { name = sceneName, buildIndex = sceneName == active.name ? active.buildIndex : -1 });

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Load(new Scene { name = "Scene " + sceneBuildIndex, buildIndex = sceneBuildIndex });
            return new AsyncOperation { isDone = true };
        }

        static void Load(Scene scene)
        {
            foreach (var root in EngineLoop.objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Object.Destroy(root);
            active = scene;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone;
    }
}
