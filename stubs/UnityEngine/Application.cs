// Stand-in for UnityEngine.Application: the folders live under the working folder (Data/,
// Data/StreamingAssets/, PersistentData/, Temp/), the platform is what the host sets in
// EngineLoop.Platform, and the old level API loads an empty scene (see SceneManager.cs).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string Folder(string relative)
        {
            // Every read of a path property creates that folder under the working directory, while
            // Unity's path properties only report a path.
            string path = Path.Combine(Directory.GetCurrentDirectory(), relative).Replace('\\', '/');
            Directory.CreateDirectory(path);
            return path;
        }

        public static string dataPath { get { return Folder("Data"); } }
        public static string streamingAssetsPath { get { return Folder("Data/StreamingAssets"); } }
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string temporaryCachePath { get { return Folder("Temp"); } }
        public static RuntimePlatform platform { get { return EngineLoop.Platform; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        // Asks the host to stop: the host reads EngineLoop.QuitRequested.
        public static void Quit() { EngineLoop.QuitRequested = true; }
        /// <summary>
        /// This only logs the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        public static bool isLoadingLevel { get { return SceneManagement.SceneManager.s_loading > 0; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16,
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}
