// Stand-in for UnityEngine.SceneManagement: scenes are not in the repository, so loading one (by name
// or build index, at the start of the next frame as Unity does) destroys the objects not kept by
// DontDestroyOnLoad (when it replaces the scene), adds a blank placeholder level of that name (a root
// that hands out the objects the code looks up by name in it, GameObject.Find, and what is found
// under them, and holds the children its view counts, Views.cs), and fires OnLevelWasLoaded and sceneLoaded.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_name;
        internal int m_buildIndex;

        public string name { get { return m_name ?? ""; } }
        public int buildIndex { get { return m_buildIndex; } }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        static Scene s_active = new Scene { m_name = "", m_buildIndex = 0 };
        internal static int s_loading;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_active; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Load(new Scene { m_name = sceneName, m_buildIndex = -1 }, mode);
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Load(new Scene { m_name = "Level" + sceneBuildIndex, m_buildIndex = sceneBuildIndex }, mode);
        }

        static AsyncOperation Load(Scene scene, LoadSceneMode mode)
        {
            s_loading++;
            return new AsyncOperation(() =>
            {
                s_loading--;
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject root in EngineLoop.s_roots.Where(r => !r.m_dontDestroy).ToArray()) root.DestroyNow();
                    s_active = scene;
                }
                Views.Place(new GameObject(scene.name, true) { m_placeholder = true, m_level = true }, scene.name);
                foreach (MonoBehaviour mb in EngineLoop.s_behaviours.ToArray())
                    if (!mb.m_destroyed && mb.m_gameObject.Live) Messages.Call(mb, "OnLevelWasLoaded", scene.buildIndex);
                sceneLoaded?.Invoke(scene, mode);
            });
        }

        internal static void ResetScene() { s_active = new Scene { m_name = "", m_buildIndex = 0 }; s_loading = 0; }
    }
}
