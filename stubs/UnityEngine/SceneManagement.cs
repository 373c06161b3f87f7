// Stand-in for Unity's scene management: loads happen at the end of the frame (an asynchronous one a frame later), from the host's registered builders.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal int frames = 1; // an asynchronous load takes a frame before the scene comes
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene
        {
            buildIndex = Engine.active,
            name = Engine.active < 0 ? null : Engine.scenes[Engine.active].name
        };

        public static void LoadScene(string sceneName) => LoadScene(Index(sceneName));
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.next = sceneBuildIndex;
            Engine.loading = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            Engine.loading = new AsyncOperation { progress = 0.9f };
            return Engine.loading;
        }

        static int Index(string name)
        {
            int i = Engine.scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
            return i;
        }
    }
}
